using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DalneMex.Connect.LantatecTyrepricesService {
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public partial class partsPortTypeClient : ClientBase<partsPortType>, partsPortType
	{
		public partsPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public string login(string username, string password)
		{
			return base.Channel.login(username, password);
		}

		public string import(string sessionId, string data)
		{
			return base.Channel.import(sessionId, data);
		}
	}
}
