/*
 * Calls a remote SOAP web service's GetAudioMetaData operation, either synchronously or through
 * the Begin/End asynchronous pair, and deserializes the reply into an AudioMetaData object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Web.Services;

namespace DemoVB.MediaWeb {
    [WebServiceBindingAttribute(Name="MediaServiceSoap", Namespace="http://tempuri.org/")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class MediaService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public MediaService() {
            // The default endpoint is fixed here, and callers can assign Url before a call to
            // reach another host.
            this.Url = "http://localhost/MediaWeb/mediaservice.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAudioMetaData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AudioMetaData GetAudioMetaData(string fileName) {
            // Invoke sends fileName as the wrapped request element and returns the response parts,
            // of which the first holds the result.
            object[] results = this.Invoke("GetAudioMetaData", new object[] {
                        fileName});
            return ((AudioMetaData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAudioMetaData(string fileName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAudioMetaData", new object[] {
                        fileName}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult returned by BeginGetAudioMetaData and casts the first result the
        /// same way the synchronous call does.
        /// </summary>
        public AudioMetaData EndGetAudioMetaData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AudioMetaData)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AudioMetaData {
        
        public string FileName;
        
        public string Name;
        
        public string Album;
        
        /// <summary>
        /// The XML serializer carries these bytes as base64 text in the message.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ImageBytes;
    }
}
