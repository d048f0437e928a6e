/*
 * Plain data holder mapped to an XML document with root element KeFirmaLicense and five string
 * child elements, each named like its property, for XmlSerializer to read or write.
 */
namespace Bririrex.KeFirma.Core
{
    using System.Xml.Serialization;

    [XmlRoot("KeFirmaLicense")]
    public class KeFirmaLicense
    {
        [XmlElement("hwid")]
        public string hwid { get; set; }

        [XmlElement("wlic")]
        public string wlic { get; set; }

        [XmlElement("mode")]
        public string mode { get; set; }

        [XmlElement("cert")]
        public string cert { get; set; }

        [XmlElement("type")]
        public string type { get; set; }
    }
}
