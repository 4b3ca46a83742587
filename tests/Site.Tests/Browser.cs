using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Site.Tests
{
    /// <summary>
    /// A small browser: GET and form POST with cookies, following redirects, and posting back the
    /// current page's form (with __VIEWSTATE, __EVENTVALIDATION) through a button or __doPostBack.
    /// </summary>
    public class Browser
    {
        readonly SiteFixture m_site;
        readonly CookieContainer m_cookies = new CookieContainer();
        public string Html = "";
        public Uri Url;
        public string ContentType;
        public byte[] Body;

        public Browser(SiteFixture site)
        {
            m_site = site;
        }

        /// <summary>
        /// Signs a new member up from login.aspx; the browser is then on Default.aspx.
        /// </summary>
        public Browser SignUp(string email, string password = "secret1")
        {
            return Get("login.aspx").PostBack("LoginAndSignup$btnSignup", "", "LoginAndSignup$txtEmail=" + email, "LoginAndSignup$txtPassword=" + password);
        }

        /// <summary>
        /// The code of the picture last loaded, as the session keeps it (the fixture's PictureCode.aspx).
        /// </summary>
        public string PictureCode;

        /// <summary>
        /// Loads the picture code as the page's img does, staying on the page, and reads the code a person would see.
        /// </summary>
        public Browser LoadPicture()
        {
            string html = Html;
            Uri url = Url;
            Get("JpegImage.aspx");
            PictureCode = Get("PictureCode.aspx").Html;
            Html = html;
            Url = url;
            return this;
        }

        public Browser LogIn(string email, string password = "secret1")
        {
            return Get("login.aspx").PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtEmail=" + email, "LoginAndSignup$txtPassword=" + password);
        }

        /// <summary>
        /// The page's address relative to the site, e.g. "Default.aspx" or "Compose.aspx?id=...".
        /// </summary>
        public string Page
        {
            get { return Url.PathAndQuery.TrimStart('/'); }
        }

        public Browser Get(string path)
        {
            return Send((HttpWebRequest)WebRequest.Create(m_site.BaseUrl + path), null);
        }

        /// <summary>
        /// Submits the form through a submit button; fields are "name=value" pairs that change it.
        /// </summary>
        public Browser Click(string button, params string[] fields)
        {
            Dictionary<string, string> form = Form(fields);
            form[button] = Attribute(button, "value");
            return Post(form);
        }

        /// <summary>
        /// Posts back as __doPostBack(target, argument) does: LinkButtons, buttons with
        /// UseSubmitBehavior=false, list commands and AutoPostBack lists.
        /// </summary>
        public Browser PostBack(string target, string argument, params string[] fields)
        {
            Dictionary<string, string> form = Form(fields);
            form["__EVENTTARGET"] = target;
            form["__EVENTARGUMENT"] = argument;
            return Post(form);
        }

        /// <summary>
        /// The current form as a browser would send it, with the given "name=value" changes; a
        /// checkbox is sent only when checked ("name=on" checks it).
        /// </summary>
        public Dictionary<string, string> Form(params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string name = Attr(m.Value, "name");
                string type = (Attr(m.Value, "type") ?? "text").ToLower();
                if (name == null || type == "submit" || type == "button" || type == "image" || ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")))
                {
                    continue;
                }
                form[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                form[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*>");
                if (!option.Success)
                {
                    option = Regex.Match(m.Groups[2].Value, "<option[^>]*>");
                }
                if (option.Success)
                {
                    form[HttpUtility.HtmlDecode(m.Groups[1].Value)] = Attr(option.Value, "value");
                }
            }
            foreach (string field in fields)
            {
                int i = field.IndexOf('=');
                form[field.Substring(0, i)] = field.Substring(i + 1);
            }
            return form;
        }

        /// <summary>
        /// An attribute of the element whose name or id is given; null when there is none.
        /// </summary>
        public string Attribute(string nameOrId, string attribute)
        {
            Match m = Regex.Match(Html, "<[a-z]+[^>]*(name|id)=\"" + Regex.Escape(nameOrId) + "\"[^>]*>");
            return m.Success ? Attr(m.Value, attribute) : null;
        }

        static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        Browser Post(Dictionary<string, string> form)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in form)
            {
                sb.Append(sb.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(kv.Key)).Append('=').Append(HttpUtility.UrlEncode(kv.Value ?? ""));
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            return Send(request, Encoding.UTF8.GetBytes(sb.ToString()));
        }

        Browser Send(HttpWebRequest request, byte[] data)
        {
            request.CookieContainer = m_cookies;
            request.AllowAutoRedirect = true;
            request.Timeout = 120000;
            if (data != null)
            {
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                response = (HttpWebResponse)e.Response;
                if (response == null)
                {
                    throw;
                }
            }
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                Body = ms.ToArray();
                Url = response.ResponseUri;
                ContentType = response.ContentType;
                Html = Encoding.UTF8.GetString(Body);
            }
            return this;
        }
    }
}
