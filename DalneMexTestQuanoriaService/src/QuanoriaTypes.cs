/*
 * Data classes that XmlSerializer maps to the test Quanoria service's SOAP messages, all in one
 * XML namespace; each public field becomes an element.
 */
namespace DalneMex.Test.QuanoriaService
{
    using System.Xml.Serialization;

    [XmlType(Namespace = "http://tempuri.org/pts_services/Service1")]
    public partial class filetype
    {
        public int id;
        public string name;
    }

    [XmlType(Namespace = "http://tempuri.org/pts_services/Service1")]
    public partial class WebServiceResponse
    {
        public bool success;
        public string message;
    }

    [XmlType(Namespace = "http://tempuri.org/pts_services/Service1")]
    public partial class FileObject
    {
        public string fileName;
        /// <summary>
        /// Carried as base64 text inside the XML element.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] fileContent;
    }
}
