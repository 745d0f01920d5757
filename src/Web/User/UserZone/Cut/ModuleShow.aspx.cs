/*
 * Shows one shared screenshot module chosen by the ComID query value. Page_Load stores the id in
 * ViewState through Comid, then fills the title and owner labels and classtitle. CutClass, Geturl
 * and getCutDiv each load the module again by Comid for the markup. getCutDiv renders the same
 * clipped-iframe panel as the home page, but with fixed element ids.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.Model.Component;
using ZoomLa.BLL;
using ZoomLa.BLL.Component;
using System.Collections.Generic;
using System.Text;
using ZoomLa.Model;
using ZoomLa.BLL.Helper;
using ZoomLa.Model.User;

public partial class User_UserZone_Cut_ModuleShow : System.Web.UI.Page
{
    protected Label comusertop;
    protected Label comtitle;
    protected Label comuser;
    public B_CutModule bcm = new B_CutModule();
    B_User buser = new B_User();
    public String classtitle = "";
    public IList<M_CutModule> mcme;
    /// <summary>
    /// Kept in ViewState and 0 until set; the setter ignores values of 0 or less, so an earlier
    /// positive id stays in place.
    /// </summary>
    public int Comid
    {
        get 
        {
            if (ViewState["ComID"] == null)
            {
                ViewState["ComID"] = 0;
            }
            return Convert.ToInt32(ViewState["ComID"]);
        }
        set 
        {
            if (value > 0)
            {
                ViewState["ComID"] = value;
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        
        if (Request.QueryString["ComID"] != null)
        {
            this.Comid = Convert.ToInt32(Request.QueryString["ComID"]);
            CutModuleLoad();
        }
    }
    public void CutModuleLoad()
    {
        // An unknown id leaves the labels and classtitle empty.
        if (!bcm.IsExist(Comid))
        {
            return;
        }
        M_CutModule mcm = bcm.SelectAllByCID(Comid);
        comtitle.Text = Server.HtmlEncode(mcm.Comtitle);
        comusertop.Text = Server.HtmlEncode(mcm.Comtitle);
        M_UserInfo mu = buser.GetUserByUserID(mcm.ComUid);
        comuser.Text = mu.UserName;
        classtitle = bcm.SelectClassTitle(mcm.Comclassid);
    }

    /// <summary>
    /// Never returns null: a missing module yields an empty M_CutModule.
    /// </summary>
    public M_CutModule CutClass()
    {
        M_CutModule mcm = bcm.SelectAllByCID(Comid);
        if (mcm == null)
        {
            mcm = new M_CutModule();
        }
        return mcm;
    }
    public string Geturl()
    {
        M_CutModule mcm = bcm.SelectAllByCID(Comid);
        return mcm.ComUrl;
    }

    public string getCutDiv()
    {
        StringBuilder sb = new StringBuilder();
        M_CutModule mcm = bcm.SelectAllByCID(Comid);
        // A missing module gives an empty string, so no panel is rendered.
        if (mcm != null)
        {
            sb.Append(" <div id='divUrl");
            if (mcm.PositionWidth > 570)
            {
                sb.Append("' class='divUrl' style=' ");
            }
            else
            {
                sb.Append("' class='divUrlno' style='");
            }
            sb.Append("height:");
            sb.Append(mcm.PositionHeight);
            sb.Append("px;'>");
            sb.Append("<div  id='cuthidden' style='");
            sb.Append("width:");
            sb.Append(mcm.PositionWidth);
            sb.Append("px;");
            sb.Append("height:");
            sb.Append(mcm.PositionHeight);
            sb.Append("px;overflow:hidden;margin: auto;'>");
            sb.Append("<iframe id='iframecut' class='setiframe'  frameborder='0' scrolling='no' src='");
            sb.Append(ZoomLa.Common.function.UrlAttribute(mcm.ComUrl));
            // The fixed 1024x1500 iframe is moved up and left by the stored offsets, and the inner
            // div's width and height clip it to the chosen area.
            sb.Append("'  style='width:1024px;height:1500px;margin-top:");
            sb.Append(-mcm.PositionTop);
            sb.Append("px;");
            sb.Append("margin-left:");
            sb.Append(-mcm.PositionLeft);
            sb.Append("px;");
            sb.Append("'></iframe>");
            sb.Append("</div>");
            sb.Append(" </div>");
        }
        return sb.ToString();


    }
}
