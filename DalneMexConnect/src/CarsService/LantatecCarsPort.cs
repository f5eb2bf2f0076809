using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DalneMex.Connect.CarsService {
	/// <summary>
	/// The cars import service. Text replies: "ok…" on success, "ip_locked…" when the server
	/// blocks the caller, "keine_daten_vorhanden" or Unix seconds for the Datum… calls.
	/// </summary>
	[ServiceContract(Namespace="urn:Kundenfahrzeugdaten", ConfigurationName="CarsService.LantatecCarsPort")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public interface LantatecCarsPort
	{
		[OperationContract(Action="urn:Kundenfahrzeugdaten#ImportBzip", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string ImportBzip(string auth_key, string data);

		[OperationContract(Action="urn:Kundenfahrzeugdaten#FahrzeugabgleichBzip", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string FahrzeugabgleichBzip(string auth_key, string data);

		[OperationContract(Action="urn:Kundenfahrzeugdaten#Abgleich_Geloeschte_Daten", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string Abgleich_Geloeschte_Daten(string auth_key, string data);

		[OperationContract(Action="urn:Kundenfahrzeugdaten#DatumLetzterKunde", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string DatumLetzterKunde(string auth_key, string kundennr, string standort);

		[OperationContract(Action="urn:Kundenfahrzeugdaten#DatumLetztesKundenfahrzeug", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string DatumLetztesKundenfahrzeug(string auth_key, string kundennr, string standort);

		[OperationContract(Action="urn:Kundenfahrzeugdaten#DatumLetzterWerkstattaufenthalt", ReplyAction="*")]
		[DataContractFormat(Style=OperationFormatStyle.Rpc)]
		[return: MessageParameter(Name="return")]
		string DatumLetzterWerkstattaufenthalt(string auth_key, string kundennr, string standort);
	}

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public partial class LantatecCarsPortClient : ClientBase<LantatecCarsPort>, LantatecCarsPort
	{
		public LantatecCarsPortClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public string ImportBzip(string auth_key, string data)
		{
			return base.Channel.ImportBzip(auth_key, data);
		}

		public string FahrzeugabgleichBzip(string auth_key, string data)
		{
			return base.Channel.FahrzeugabgleichBzip(auth_key, data);
		}

		public string Abgleich_Geloeschte_Daten(string auth_key, string data)
		{
			return base.Channel.Abgleich_Geloeschte_Daten(auth_key, data);
		}

		public string DatumLetzterKunde(string auth_key, string kundennr, string standort)
		{
			return base.Channel.DatumLetzterKunde(auth_key, kundennr, standort);
		}

		public string DatumLetztesKundenfahrzeug(string auth_key, string kundennr, string standort)
		{
			return base.Channel.DatumLetztesKundenfahrzeug(auth_key, kundennr, standort);
		}

		public string DatumLetzterWerkstattaufenthalt(string auth_key, string kundennr, string standort)
		{
			return base.Channel.DatumLetzterWerkstattaufenthalt(auth_key, kundennr, standort);
		}
	}
}
