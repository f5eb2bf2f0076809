using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace DalneMex.Connect.QuanoriaService {
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public partial class ServicesSoapClient : ClientBase<ServicesSoap>, ServicesSoap
	{
		public ServicesSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public int login(string username, string password)
		{
			return base.Channel.login(username, password);
		}

		public string encrypt(string stringToEncrypt)
		{
			return base.Channel.encrypt(stringToEncrypt);
		}

		public string getVersionNumber()
		{
			return base.Channel.getVersionNumber();
		}

		public System.Data.DataSet getDealerGroup(int dealerID)
		{
			return base.Channel.getDealerGroup(dealerID);
		}

		public filetype[] getFileTypes(string languageCode)
		{
			return base.Channel.getFileTypes(languageCode);
		}

		public WebServiceResponse uploadFile(ref FileObject fileObject, string uploadcode, short dealerID, string feedbackEmailAddress)
		{
			return base.Channel.uploadFile(ref fileObject, uploadcode, dealerID, feedbackEmailAddress);
		}
	}

	[XmlType(Namespace="http://tempuri.org/pts_services/Service1")]
	public partial class filetype
	{
		public int id;
		public string name;
	}

	[XmlType(Namespace="http://tempuri.org/pts_services/Service1")]
	public partial class WebServiceResponse
	{
		public bool success;
		public string message;
	}

	[XmlType(Namespace="http://tempuri.org/pts_services/Service1")]
	public partial class FileObject
	{
		public string fileName;
		[XmlElement(DataType="base64Binary")]
		public byte[] fileContent;
	}
}
