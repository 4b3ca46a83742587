/*
 * Serves a fresh six-digit CAPTCHA as a JPEG on every request. It draws the code, stores it in
 * Session["CaptchaImageText"], where the login and signup control later checks it, then renders it
 * at 168x48 and streams it out.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Text;
public partial class JpegImage : System.Web.UI.Page
{
    private RandomNumberGenerator random = RandomNumberGenerator.Create();
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["CaptchaImageText"] = GenerateRandomCode();
        CaptchaImage ci = new CaptchaImage(Session["CaptchaImageText"].ToString(), 168,48,"Century Schoolbook");
        // Clearing drops any buffered page output, so the response body holds only the JPEG bytes.
        Response.Clear();
        Response.ContentType = "image/jpeg";

        try
        {
            // Write the image to the response stream in JEPG format.
            ci.Image.Save(Response.OutputStream, ImageFormat.Jpeg);
        }
        finally
        {
            // Dispose of the CAPTCHA image object.
            ci.Dispose();
        }
    }

    string GenerateRandomCode()
    {
        string sCode = "";
        byte[] buffer = new byte[4];
        for (int i = 0; i < 6; ++i)
        {
            random.GetBytes(buffer);
            // Each digit comes from four random bytes read as an unsigned integer modulo 10; for
            // example, 4294967295 % 10 gives 5.
            sCode += (BitConverter.ToUInt32(buffer, 0) % 10).ToString();
        }
        return sCode;
    }
}
