/*
 * A plain property bag with no behaviour or validation; every property starts as zero, false or
 * null until a caller sets it.
 */
namespace Bririrex.KeFirma.Core
{
    /// <summary>
    /// One flat pen sample with the device details repeated on every record.
    /// </summary>
    public class FlatBiometricData
    {
        public bool AcquiredFromMouse { get; set; }
        public ushort ProductId { get; set; }
        public string ModelName { get; set; }
        public byte FirmwareMajorVersion { get; set; }
        public byte FirmwareMinorVersion { get; set; }
        public byte SecureIc { get; set; }
        public uint SecureIcVersion { get; set; }
        public bool Rdy { get; set; }
        public byte Sw { get; set; }
        /// <summary>
        /// Pressure, X and Y are unsigned 16-bit values, so each ranges from 0 to 65535.
        /// </summary>
        public ushort Pressure { get; set; }
        public ushort X { get; set; }
        public ushort Y { get; set; }
        public ushort TimeCount { get; set; }
        public ushort Sequence { get; set; }
    }
}
