namespace DalneMex.Test.QuanoriaService
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.ServiceModel;

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace = "http://tempuri.org/pts_services/Service1", ConfigurationName = "QuanoriaService.ServicesSoap")]
    public interface ServicesSoap
    {
        [OperationContractAttribute(Action = "http://tempuri.org/pts_services/Service1/login", ReplyAction = "*")]
        [XmlSerializerFormatAttribute()]
        int login(string username, string password);

        [OperationContractAttribute(Action = "http://tempuri.org/pts_services/Service1/encrypt", ReplyAction = "*")]
        [XmlSerializerFormatAttribute()]
        string encrypt(string stringToEncrypt);

        [OperationContractAttribute(Action = "http://tempuri.org/pts_services/Service1/getVersionNumber", ReplyAction = "*")]
        [XmlSerializerFormatAttribute()]
        string getVersionNumber();

        [OperationContractAttribute(Action = "http://tempuri.org/pts_services/Service1/getDealerGroup", ReplyAction = "*")]
        [XmlSerializerFormatAttribute()]
        DataSet getDealerGroup(int dealerID);

        [OperationContractAttribute(Action = "http://tempuri.org/pts_services/Service1/getFileTypes", ReplyAction = "*")]
        [XmlSerializerFormatAttribute()]
        DalneMex.Test.QuanoriaService.filetype[] getFileTypes(string languageCode);

        [OperationContractAttribute(Action = "http://tempuri.org/pts_services/Service1/uploadFile", ReplyAction = "*")]
        [XmlSerializerFormatAttribute()]
        DalneMex.Test.QuanoriaService.WebServiceResponse uploadFile(ref DalneMex.Test.QuanoriaService.FileObject fileObject, string uploadcode, short dealerID, string feedbackEmailAddress);
    }
}
