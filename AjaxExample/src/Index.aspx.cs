/*
 * Serves name suggestions as the user types. On load, the page wires the search box to call
 * GetSearchItems on each keystroke, registers itself so its AjaxMethod members can be called from
 * script, and turns off browser autocomplete. GetSearchItems filters the fixed list from
 * GetRecords.
 */
using System;
using System.Collections;
using System.Web;
using Ajax;
using System.Web.UI;
using System.Web.UI.WebControls;
using CustomAspxElements;

namespace AjaxExample{

	public class Index : System.Web.UI.Page
  {
    
		protected XHtmlForm form1;
		protected AjaxLookup search2;
    protected AjaxLookup AjaxLookup1;
    protected AjaxLookupOnce AjaxLookupOnce2;
    protected System.Web.UI.HtmlControls.HtmlInputText search;

		protected void Page_Load (object sender, EventArgs e) {
      // Each keyup sends the box's current text to the server, and the results are handed to
      // GetSearchItems_CallBack.
      search.Attributes.Add("onkeyup", "Index.GetSearchItems(this.value, GetSearchItems_CallBack);");
      Ajax.Utility.RegisterTypeForAjax(typeof(Index));
      this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "SeachAutocomplete", "<script type=\"text/javaScript\">$('#search').attr('autocomplete', 'off')</script>");
 		}

    [AjaxMethod]
    public ArrayList GetSearchItems(string query) {
      ArrayList listItems = GetRecords();
      ArrayList returnItems = new ArrayList();

      // An empty query returns an empty list rather than every record.
      if (query != String.Empty) {
        foreach (string item in listItems) {
          // Prefix match ignoring case: "te" matches "Ted" and "Teddy" but not "Alfred".
          if (item.ToLower().StartsWith(query.ToLower()))
            returnItems.Add(item);
        }
      }
      return returnItems;
    }

    [AjaxMethod]
    public ArrayList GetRecords() {
      ArrayList records = new ArrayList();
      records.Add("Ted");
      records.Add("Teddy");
      records.Add("Mark");
      records.Add("Alfred");

      return records;
    }
	}
}
