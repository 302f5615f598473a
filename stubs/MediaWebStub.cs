// A stand-in for the MediaWeb SOAP server: answers GetAudioMetaData with the tags of FOLDER/fileName.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Linq;

public static class MediaWebStub {
    static void Main(string[] args) => Start(args[0], args.Length > 1 ? args[1] : "http://localhost/MediaWeb/");

    public static void Start(string folder, string prefix) {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(() => { while (true) Answer(listener.GetContext(), folder); }).Start();
    }

    static void Answer(HttpListenerContext context, string folder) {
        string body;
        try {
            string fileName = XDocument.Load(context.Request.InputStream).Root.Value;
            var tag = TagLib.File.Create(Path.Combine(folder, fileName)).Tag;
            body = $"<GetAudioMetaDataResponse xmlns='http://tempuri.org/'><GetAudioMetaDataResult>{Element("FileName", fileName)}{Element("Name", tag.Title)}"
                + $"{Element("Album", tag.Album)}{Element("ImageBytes", tag.Pictures.Length > 0 ? Convert.ToBase64String(tag.Pictures[0].Data.Data) : null)}"
                + "</GetAudioMetaDataResult></GetAudioMetaDataResponse>";
        } catch (Exception e) {
            context.Response.StatusCode = 500;
            body = $"<soap:Fault><faultcode>soap:Server</faultcode>{Element("faultstring", e.Message)}<detail/></soap:Fault>";
        }
        context.Response.ContentType = "text/xml; charset=utf-8";
        using (var writer = new StreamWriter(context.Response.OutputStream))
            writer.Write($"<soap:Envelope xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/'><soap:Body>{body}</soap:Body></soap:Envelope>");
    }

    static string Element(string name, string value) => value == null ? "" : $"<{name}>{WebUtility.HtmlEncode(value)}</{name}>";
}
