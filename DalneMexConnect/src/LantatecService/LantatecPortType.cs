using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DalneMex.Connect.LantatecService {
	/// <summary>
	/// LANTATEC installation service: ping, error report and the current program version.
	/// Replies starting with "ERROR:" are refusals.
	/// </summary>
	[ServiceContract(Namespace="http://www.lantatec.example/soap/interface/", ConfigurationName="LantatecService.LantatecPortType")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface LantatecPortType
	{
		[OperationContract(Action="http://www.lantatec.example/soap/interface/#ping", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string ping(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version);

		[OperationContract(Action="http://www.lantatec.example/soap/interface/#errorReport", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string errorReport(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version, string errorLog);

		[OperationContract(Action="http://www.lantatec.example/soap/interface/#getVersion", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string getVersion();
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public partial class LantatecPortTypeClient : ClientBase<LantatecPortType>, LantatecPortType
	{
		public LantatecPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public string ping(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version)
		{
			return base.Channel.ping(clientId, company, contactName, contactEmail, contactPhone, infoLocation, version);
		}

		public string errorReport(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version, string errorLog)
		{
			return base.Channel.errorReport(clientId, company, contactName, contactEmail, contactPhone, infoLocation, version, errorLog);
		}

		public string getVersion()
		{
			return base.Channel.getVersion();
		}
	}
}
