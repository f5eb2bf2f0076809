using System.CodeDom.Compiler;
using System.ServiceModel;

namespace DalneMex.Connect.LantatecTyrepricesService {
	[ServiceContract(Namespace="http://www.lantatec.de/de/soap/tyreprices/", ConfigurationName="LantatecTyrepricesService.partsPortType")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface partsPortType
	{
		[OperationContract(Action="http://www.lantatec.de/de/soap/tyreprices/", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string login(string username, string password);

		[OperationContract(Action="http://www.lantatec.de/de/soap/tyreprices/", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string import(string sessionId, string data);
	}
}
