/*
 * Provides two TextBox-derived lookup controls and a form control for ASP.NET Web Forms pages.
 * Each lookup control renders only after a callback name is assigned. That setter wires a client
 * onkeyup handler, and Render then emits the textbox plus a startup script that passes five
 * dropdown style values and the control's client id to InitializeTextboxEvent. AjaxLookupOnce also
 * calls the callback once at startup with CacheArray, and its key handler is CheckAndShowArray;
 * AjaxLookup instead calls the callback on every key press with the typed text. XHtmlForm writes
 * only id, method and an action that points back at the current request path.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.UI.Design;

namespace CustomAspxElements
{
    /// <summary>
    /// This AJAX lookup goes against a WebMethod that during page load
    /// was registered as a JavaScript array through LoadAjaxDatabaseArray() 
    /// in AjaxWebMethod.cs. The combination of these controls gives the 
    /// developer the power to aesthetically choose the look and feel,
    /// but at the same time block multiple requests to server.
    /// </summary>
    public class AjaxLookupOnce : TextBox
    {
        /// <summary>
        /// The empty default is what Render tests: until a name is assigned, the control writes
        /// nothing, not even its textbox.
        /// </summary>
        private string callBackFunction = "";
        /// <summary>
        /// These five style values are placed inside single-quoted JavaScript string literals by
        /// Render, so they are expected to be CSS text such as "#EEE" or "1px solid #CCC".
        /// </summary>
        private string backgroundColor = "#EEE";
        private string highlightColor = "#CCC";
        private string font = "Verdana";
        private string divPadding = "2px";
        private string divBorder = "1px solid #CCC";

        public string CallBackFunction
        {
            get { return callBackFunction; }
            set 
            { 
                callBackFunction = value;
                // The handler does not use the callback name; that name is used only by the
                // startup script that Render builds.
                this.Attributes.Add("onkeyup", "CheckAndShowArray(this);");
            }
        }

        public string BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public string HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        public string DivFont
        {
            get { return font; }
            set { font = value; }
        }

        public string DivPadding
        {
            get { return divPadding; }
            set { divPadding = value; }
        }

        public string DivBorder
        {
            get { return divBorder; }
            set { divBorder = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The name must be assigned before Render runs, or the control produces no output at
            // all.
            if(callBackFunction != String.Empty)
            {
                base.Render(writer);

                string rgsScript;
                // The callback call is concatenated before String.Format runs, so it becomes part
                // of the format string. For example, ClientID "ctl00_Search" and callback
                // "LoadData" end the script with InitializeTextboxEvent('ctl00_Search', Style);
                // then LoadData(CacheArray);.
                rgsScript = "<script type=\"text/javaScript\">" + Environment.NewLine +
                            "var Style = new Array(5);" + Environment.NewLine +
                            "Style['DIV_BG_COLOR']  = '{0}';" + Environment.NewLine +
                            "Style['DIV_HIGHLIGHT_COLOR'] = '{1}';" + Environment.NewLine +
                            "Style['DIV_FONT'] = '{2}';" + Environment.NewLine +
                            "Style['DIV_PADDING'] = '{3}';" + Environment.NewLine +
                            "Style['DIV_BORDER'] = '{4}';" + Environment.NewLine +
                            "InitializeTextboxEvent('{5}', Style);" + Environment.NewLine +
                             callBackFunction + "(CacheArray);" + Environment.NewLine +
                            "</script>";

                // Arguments fill placeholders {0} to {4} in the order the Style entries are
                // listed, and {5} receives the client id.
                rgsScript = String.Format(rgsScript, BackgroundColor, HighlightColor, DivFont, DivPadding, DivBorder, this.ClientID);

                // The key is unique per control, so each control registers one startup script, and
                // a second Render in the same request adds no duplicate script.
                this.Page.ClientScript.RegisterStartupScript(typeof(Page), "Register_" + ClientID, rgsScript);
            }
        }
    }
    /// <summary>
    /// This AJAX lookup goes against a WebMethod. 
    /// You need to register your WebMethod (which returns
    /// IEnumerable) on the page like this: 
    /// 
    /// RegisterAjaxMethods typeof(YourWebMethod))
    /// </summary>
    public class AjaxLookup : TextBox
    {
        /// <summary>
        /// As in AjaxLookupOnce, the empty default suppresses all rendering.
        /// </summary>
        private string callBackFunction = "";
        private string backgroundColor = "#EEE";
        private string highlightColor = "#CCC";
        private string font = "Verdana";
        private string divPadding = "2px";
        private string divBorder = "1px solid #CCC";

        public string CallBackFunction
        {
            get { return callBackFunction; }
            set 
            { 
                callBackFunction = value;
                // Each key press stores the textbox in the page-level queryElement and then calls
                // the named function with the current text; typing "ab" with callback "LoadData"
                // runs LoadData("ab", output).
                this.Attributes.Add("onkeyup", "queryElement = this;" + callBackFunction + "(this.value, output);");
            }
        }

        public string BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public string HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        public string DivFont
        {
            get { return font; }
            set { font = value; }
        }

        public string DivPadding
        {
            get { return divPadding; }
            set { divPadding = value; }
        }

        public string DivBorder
        {
            get { return divBorder; }
            set { divBorder = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // With no callback name, neither the textbox nor the script is written.
            if (callBackFunction != String.Empty)
            {
                base.Render(writer);

                string rgsScript;
                // Unlike AjaxLookupOnce, this script makes no startup call to the callback,
                // because lookups happen from the onkeyup handler.
                rgsScript = "<script type=\"text/javaScript\">" + Environment.NewLine +
                            "var Style = new Array(5);" + Environment.NewLine +
                            "Style['DIV_BG_COLOR']  = '{0}';" + Environment.NewLine +
                            "Style['DIV_HIGHLIGHT_COLOR'] = '{1}';" + Environment.NewLine +
                            "Style['DIV_FONT'] = '{2}';" + Environment.NewLine +
                            "Style['DIV_PADDING'] = '{3}';" + Environment.NewLine +
                            "Style['DIV_BORDER'] = '{4}';" + Environment.NewLine +
                            "InitializeTextboxEvent('{5}', Style);" + Environment.NewLine +
                            "</script>";

                rgsScript = String.Format(rgsScript, BackgroundColor, HighlightColor, DivFont, DivPadding, DivBorder, this.ClientID);

                this.Page.ClientScript.RegisterStartupScript(typeof(Page), "Register_" + ClientID, rgsScript);
            }
        }
    }

    /// <summary>
    /// The is a custom xhtml modification to the HtmlForm
    /// control. You don't need to code the form tag in aspx.
    /// 
    /// It comes with a backend form control that you can 
    /// control to perform your logic (handling AJAX)
    /// </summary>
    public class XHtmlForm : HtmlForm
    {
        /// <summary>
        /// Because base is not called, any other attributes set on the form are not written out.
        /// </summary>
        protected override void RenderAttributes(HtmlTextWriter output)
        {
            output.WriteAttribute("id", this.ID);
            output.WriteAttribute("method", this.Method);
            // Request.Path excludes the query string, so the form posts back to the bare path. The
            // true argument HTML-encodes the value.
            output.WriteAttribute("action", System.Web.HttpContext.Current.Request.Path, true);
        }
    }
}
