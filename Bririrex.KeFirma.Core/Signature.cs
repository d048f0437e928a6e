/*
 * Models one signature slot: its identity, draft and signed state, UTC timestamps, captured image
 * and biometric text, control size, and the name of its digital signature field. The first two
 * constructors start a new unsigned draft stamped with the current time. The third rebuilds a
 * signature from stored values and derives IsSigned from whether a signing time is present.
 * MarkSigned moves an instance to the signed state.
 */
namespace Bririrex.KeFirma.Core
{
    using System;

    public class Signature
    {
        public Signature()
        {
            this.Id = Guid.NewGuid().ToString();

            this.IsDraft = true;
            this.IsFixed = false;
            this.IsRequired = false;

            this.CreatedAtUtc = DateTime.UtcNow;

            // The field name comes from the Id, so a fresh Guid gives a distinct name, and the
            // third constructor yields the same name for the same stored id.
            this.DigitalSignatureFieldName =  "KeFirma_DigitalSign_" + this.Id;
        }

        public Signature(string AdobeFieldName)
        {
            this.Id = Guid.NewGuid().ToString();

            this.IsDraft = true;
            this.IsFixed = false;
            this.IsRequired = false;

            this.CreatedAtUtc = DateTime.UtcNow;

            // The caller's name is used as given, without the KeFirma_DigitalSign_ prefix.
            this.DigitalSignatureFieldName =  AdobeFieldName;
        }


        public Signature(string id, bool isDraft, DateTime createdAtUtc, DateTime? signedAtUtc)
        {
            this.Id               = id;
            this.CreatedAtUtc     = createdAtUtc;

            this.IsDraft    = isDraft;
            // IsFixed is not assigned here and stays false.
            this.IsRequired = false;

            this.SignedAtUtc  = signedAtUtc;

            this.IsSigned = this.SignedAtUtc.HasValue;

            this.DigitalSignatureFieldName = "KeFirma_DigitalSign_" + this.Id;
        }

        public string Id { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDraft { get; protected set; }
        public DateTime CreatedAtUtc { get; }
        public bool IsSigned { get; protected set; }
        public bool IsRequired { get; set; }
        public bool IsFixed { get; set; }
        public DateTime? SignedAtUtc { get; protected set; }
        public byte[] ImageData { get; set; }
        public string BiometricDatas { get; set; } = "--";
        public string CaptureDevice { get; set; } = "";
        public int SignatureControlWidth { get; set; } = -1;
        public int SignatureControlHeight { get; set; } = -1;
        /// <summary>
        /// Built from Id on each read, so an Id of abc gives sign_abc.png.
        /// </summary>
        public string SignatureFileName { get { return "sign_" + Id + ".png"; } }
        public string DigitalSignatureFieldName { get; }

        public void MarkSigned()
        {
            IsSigned = true;
            // Calling this again replaces SignedAtUtc with the newer time.
            SignedAtUtc = DateTime.UtcNow;
            IsDraft = false;
        }
    }
}
