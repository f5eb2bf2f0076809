using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DalneMex.Connect.SeedsService {
	/// <summary>
	/// SEEDS interface version 1: file upload only.
	/// </summary>
	[ServiceContract(Namespace="http://localhost/soap/Interface/1.0/", ConfigurationName="SeedsService.SeedsPortType")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface SeedsPortType
	{
		[OperationContract(Action="http://localhost/soap/Interface/1.0/#uploadFile", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string uploadFile(string username, string password, string fileName, string fileContents);
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public partial class SeedsPortTypeClient : ClientBase<SeedsPortType>, SeedsPortType
	{
		public SeedsPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public string uploadFile(string username, string password, string fileName, string fileContents)
		{
			return base.Channel.uploadFile(username, password, fileName, fileContents);
		}
	}
}
