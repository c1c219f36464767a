/*
 * Tests drive the remote through its protected mouse handler and through real settings
 * persistence. The first captures one request on a local HTTP listener, then closes the listener
 * to check that a failed send changes the title. The second saves settings by closing the window,
 * clears them in memory, and reloads them from disk. It then overwrites the stored file with three
 * bytes and expects settings to read as not configured.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using EldaLin;
using Xunit;

public class Tests
{
    [Fact]
    public void PressSendsLabelToHost()
    {
        var host = new HttpListener();
        host.Prefixes.Add("http://127.0.0.1:18731/");
        host.Start();
        Settings.Host = "127.0.0.1:18731"; Settings.Key = "secret";
        // Serves exactly one request, returning its body and header value joined by a space.
        var sent = Task.Run(() =>
        {
            var c = host.GetContext();
            string got = new StreamReader(c.Request.InputStream).ReadToEnd() + " " + c.Request.Headers["X-Api-Key"];
            c.Response.Close();
            return got;
        });
        var remote = new Remote();
        var r = remote.Buttons.First(k => k.Label == "Vol+").Area;
        // OnMouseClick is protected, so reflection calls it at the top-left corner of the Vol+
        // key, which its area contains.
        Action click = () => typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(remote, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)r.X, (int)r.Y, 0) });
        click();
        Assert.Equal("Vol+", remote.Text);
        Assert.Equal("Vol+ secret", sent.Result);
        host.Close();
        // With the listener closed the post throws, so the title becomes the exception message.
        click();
        Assert.NotEqual("Vol+", remote.Text);
    }

    [Fact]
    public void SettingsAndPositionSurviveRestart()
    {
        Settings.Host = "tv:80"; Settings.Key = "k"; Settings.X = 120; Settings.Y = 80; Settings.Voice = true;
        var remote = new Remote();
        remote.Show();
        Assert.Equal(new Point(120, 80), remote.Location);
        remote.Location = new Point(150, 90);
        // Closing runs OnFormClosed, which saves the moved position 150, 90.
        remote.Close();
        // Clearing the values in memory shows that the later assertion reads them back from disk.
        Settings.Host = Settings.Key = ""; Settings.X = Settings.Y = -1; Settings.Voice = false;
        Settings.Load();
        Assert.Equal("tv:80 k 150 90 True", string.Join(" ", Settings.Host, Settings.Key, Settings.X, Settings.Y, Settings.Voice));

        File.WriteAllBytes(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "EldaLin", "remote.dat"), new byte[] { 1, 2, 3 });
        Settings.Load();
        Assert.False(Settings.Configured);
    }
}
