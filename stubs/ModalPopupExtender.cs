// Stand-in for AjaxControlToolkit's ModalPopupExtender (the toolkit is not served by the NuGet
// registry here): only the properties the markup sets. It hides the PopupControlID panel, shows
// it when TargetControlID is clicked and hides it again on OkControlID or CancelControlID.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public string OkControlID { get; set; }
        public string CancelControlID { get; set; }

        string ClientIdOf(string id)
        {
            Control c = string.IsNullOrEmpty(id) ? null : NamingContainer.FindControl(id);
            return c == null ? "" : c.ClientID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script type=\"text/javascript\">(function(){var p=document.getElementById('" + ClientIdOf(PopupControlID) + "');if(!p)return;p.style.display='none';"
                + "function on(id,show){var c=document.getElementById(id);if(c)c.addEventListener('click',function(e){e.preventDefault();p.style.display=show?'block':'none';});}"
                + "on('" + ClientIdOf(TargetControlID) + "',true);on('" + ClientIdOf(OkControlID) + "',false);on('" + ClientIdOf(CancelControlID) + "',false);})();</script>");
        }
    }
}
