/*
 * Drives the main window the way a user would. Each page test writes a small HTML file to the temp
 * folder, types its file URI into the address box and presses Enter through the private key
 * handler. It then pumps messages until the first tab's label shows that page's title. The last
 * test checks that the GB conversion helper leaves plain characters alone while it turns escapes
 * back into characters.
 */
using System.IO;
using System.Windows.Forms;
using aIE;
using Xunit;

public class BrowseTests
{
    static string Page(string name, string title)
    {
        string path = Path.Combine(Path.GetTempPath(), name);
        File.WriteAllText(path, "<html><head><title>" + title + "</title></head><body>x</body></html>");
        // The absolute file URI is both what is typed and what the address box must show once the
        // page has loaded.
        return new System.Uri(path).AbsoluteUri;
    }

    [Fact]
    public void AddressBoxEnterLoadsThePageIntoTheTab()
    {
        MainForm form = AppWindow.Open();
        try
        {
            string first = Page("aie-a.html", "第一页"), second = Page("aie-b.html", "第二页");
            // Open leaves exactly one tab. The later count check proves that a second Go reuses
            // this tab and does not add one.
            C_Panel tab = (C_Panel)form.web_list.Controls[0];
            AppWindow.Go(form, first);
            Assert.True(AppWindow.Pump(() => tab._Label.Text == "第一页", 10000), tab._Label.Text);
            Assert.Equal("第一页 - aIE浏览器", form.Text);
            Assert.Equal(first, form.TextBox_url.Text);

            AppWindow.Go(form, second);
            Assert.True(AppWindow.Pump(() => tab._Label.Text == "第二页", 10000), tab._Label.Text);
            Assert.Equal(second, form.TextBox_url.Text);
            Assert.Equal(1, form.web_list.Controls.Count);

            // Start:Page is handled inside the program rather than loaded as a file, and it gives
            // the tab its own fixed title.
            AppWindow.Go(form, "Start:Page");
            Assert.True(AppWindow.Pump(() => tab._Label.Text == "起始页", 10000), tab._Label.Text);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void UnicodeToGBKeepsPlainLettersAndDigitsBesideEscapes()
    {
        var convert = new Int_10_to_16_And_16_0();
        Assert.Equal("abc12", convert.UnicodeToGB("abc12"));
        // Each Chinese character goes through GBToUnicode and is mixed with letters and a digit.
        // UnicodeToGB must restore the characters and keep the plain text as it is.
        Assert.Equal("中abc文7", convert.UnicodeToGB(Int_10_to_16_And_16_0.GBToUnicode("中") + "abc" + Int_10_to_16_And_16_0.GBToUnicode("文") + "7"));
    }
}
