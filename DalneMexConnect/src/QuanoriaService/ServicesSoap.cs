using System.CodeDom.Compiler;
using System.ServiceModel;

namespace DalneMex.Connect.QuanoriaService {
	[ServiceContract(Namespace="http://tempuri.org/pts_services/Service1", ConfigurationName="QuanoriaService.ServicesSoap")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface ServicesSoap
	{
		[OperationContract(Action="http://tempuri.org/pts_services/Service1/login", ReplyAction="*")]
		[XmlSerializerFormat]
		int login(string username, string password);

		[OperationContract(Action="http://tempuri.org/pts_services/Service1/encrypt", ReplyAction="*")]
		[XmlSerializerFormat]
		string encrypt(string stringToEncrypt);

		[OperationContract(Action="http://tempuri.org/pts_services/Service1/getVersionNumber", ReplyAction="*")]
		[XmlSerializerFormat]
		string getVersionNumber();

		[OperationContract(Action="http://tempuri.org/pts_services/Service1/getDealerGroup", ReplyAction="*")]
		[XmlSerializerFormat]
		System.Data.DataSet getDealerGroup(int dealerID);

		[OperationContract(Action="http://tempuri.org/pts_services/Service1/getFileTypes", ReplyAction="*")]
		[XmlSerializerFormat]
		filetype[] getFileTypes(string languageCode);

		[OperationContract(Action="http://tempuri.org/pts_services/Service1/uploadFile", ReplyAction="*")]
		[XmlSerializerFormat]
		WebServiceResponse uploadFile(ref FileObject fileObject, string uploadcode, short dealerID, string feedbackEmailAddress);
	}
}
