using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Services.Protocols;
using DemoVB.MediaWeb;
using Xunit;

public class MediaServiceTests {
    static readonly byte[] Picture = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
    static readonly string Url;

    static MediaServiceTests() {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        var frame = new byte[417];
        new byte[] { 0xFF, 0xFB, 0x90 }.CopyTo(frame, 0);
        File.WriteAllBytes(Path.Combine(folder, "a.mp3"), frame);
        using (var file = TagLib.File.Create(Path.Combine(folder, "a.mp3"))) {
            file.Tag.Title = "Song";
            file.Tag.Album = "Record";
            file.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(Picture)) };
            file.Save();
        }
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string prefix = "http://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/MediaWeb/";
        free.Stop();
        MediaWebStub.Server.Start(folder, prefix);
        Url = prefix + "mediaservice.asmx";
    }

    static void AssertTags(AudioMetaData data) {
        Assert.Equal(new[] { "a.mp3", "Song", "Record" }, new[] { data.FileName, data.Name, data.Album });
        Assert.Equal(Picture, data.ImageBytes);
    }

    [Fact]
    public void GetAudioMetaDataReturnsTheTags() => AssertTags(new MediaService { Url = Url }.GetAudioMetaData("a.mp3"));

    [Fact]
    public void BeginGetAudioMetaDataCallsBackAndEndReturnsTheTags() {
        var service = new MediaService { Url = Url };
        var called = new ManualResetEvent(false);
        var result = service.BeginGetAudioMetaData("a.mp3", r => called.Set(), null);
        Assert.True(called.WaitOne(30000));
        AssertTags(service.EndGetAudioMetaData(result));
    }

    [Fact]
    public void MissingFileRaisesSoapExceptionWithTheServiceMessage() =>
        Assert.Contains("missing.mp3", Assert.Throws<SoapException>(() => new MediaService { Url = Url }.GetAudioMetaData("missing.mp3")).Message);
}
