using System.CodeDom.Compiler;
using System.ServiceModel;

namespace DalneMex.Connect.Seeds2Service {
	[ServiceContract(Namespace="http://localhost/soap/InterfaceApi/1.0/", ConfigurationName="Seeds2Service.InterfaceApiPortType")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface InterfaceApiPortType
	{
		[OperationContract(Action="http://localhost/soap/InterfaceApi/1.0/#uploadFile", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string uploadFile(string username, string password, string fileName, string fileContents);

		[OperationContract(Action="http://localhost/soap/InterfaceApi/1.0/#getLastInvoiceImport", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string getLastInvoiceImport(string username, string password);
	}
}
