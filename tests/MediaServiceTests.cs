/*
 * Tests the MediaService client against MediaWebStub on localhost. The static constructor writes a
 * tagged audio file and starts the stub once, before any test runs. The tests then call the
 * synchronous method, the Begin/End pair and a missing-file request.
 */
using System.IO;
using System.Threading;
using System.Web.Services.Protocols;
using DemoVB.MediaWeb;
using Xunit;

public class MediaServiceTests {
    static readonly byte[] Picture = { 1, 2 };
    const string AudioFile = "MediaServiceTests.mp3";
    static readonly MediaService Service = new MediaService { Url = "http://localhost:8931/MediaWeb/" };

    static MediaServiceTests() {
        var frame = new byte[417];
        new byte[] { 0xFF, 0xFB, 0x90 }.CopyTo(frame, 0);
        File.WriteAllBytes(AudioFile, frame);
        var audio = TagLib.File.Create(AudioFile);
        audio.Tag.Title = "Song";
        audio.Tag.Album = "Record";
        audio.Tag.Pictures = new[] { new TagLib.Picture(Picture) };
        audio.Save();
        // Serves the working folder, where AudioFile was written, at the proxy's own Url, so the
        // client's calls reach the stub.
        MediaWebStub.Start(".", Service.Url);
    }

    /// <summary>
    /// Packing all four fields into one array compares them in a single assert, including the
    /// picture bytes.
    /// </summary>
    static void AssertTags(AudioMetaData data) =>
        Assert.Equal(new object[] { AudioFile, "Song", "Record", Picture }, new object[] { data.FileName, data.Name, data.Album, data.ImageBytes });

    [Fact]
    public void GetAudioMetaDataReturnsTheTags() => AssertTags(Service.GetAudioMetaData(AudioFile));

    [Fact]
    public void BeginAndEndGetAudioMetaDataReturnTheTags() {
        var called = new ManualResetEvent(false);
        // EndGetAudioMetaData returns the result, and the WaitOne below checks that the callback
        // also ran, allowing up to 30 seconds.
        AssertTags(Service.EndGetAudioMetaData(Service.BeginGetAudioMetaData(AudioFile, r => called.Set(), null)));
        Assert.True(called.WaitOne(30000));
    }

    /// <summary>
    /// The stub turns the failure into a SOAP fault, and the client raises it as a SoapException
    /// whose message should name the requested file.
    /// </summary>
    [Fact]
    public void MissingFileRaisesSoapException() =>
        Assert.Contains("missing.mp3", Assert.Throws<SoapException>(() => Service.GetAudioMetaData("missing.mp3")).Message);
}
