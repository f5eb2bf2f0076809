using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DalneMex.Connect.Seeds2Service {
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public partial class InterfaceApiPortTypeClient : ClientBase<InterfaceApiPortType>, InterfaceApiPortType
	{
		public InterfaceApiPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public string uploadFile(string username, string password, string fileName, string fileContents)
		{
			return base.Channel.uploadFile(username, password, fileName, fileContents);
		}

		public string getLastInvoiceImport(string username, string password)
		{
			return base.Channel.getLastInvoiceImport(username, password);
		}
	}
}
