<%@ Page Language="C#" Inherits="AjaxExample.Index" %>
<%@ Register TagPrefix="custom" Namespace="CustomAspxElements" Assembly="CustomAspxElements" %>
<!DOCTYPE html>
<html>
<head>
  <title>Ajax example</title>
  <script type="text/javascript" src="jquery.js"></script>
  <script type="text/javascript" src="lookup.js"></script>
  <script type="text/javascript">
    // Shows the matches of the search box, one to a line.
    function GetSearchItems_CallBack(items) {
      document.getElementById('matches').innerText = items.join('\n');
    }
  </script>
</head>
<body>
  <custom:XHtmlForm id="form1" runat="server">
    <p><label for="search">Search</label> <input type="text" id="search" runat="server" /></p>
    <div id="matches"></div>
    <p><label for="search2">Lookup</label> <custom:AjaxLookup id="search2" CallBackFunction="Index.GetSearchItems" runat="server" /></p>
    <p><label for="AjaxLookup1">Lookup with its own colour</label> <custom:AjaxLookup id="AjaxLookup1" CallBackFunction="Index.GetSearchItems" BackgroundColor="#FFD" runat="server" /></p>
    <p><label for="AjaxLookupOnce2">Lookup that asks once</label> <custom:AjaxLookupOnce id="AjaxLookupOnce2" CallBackFunction="Index.GetRecords" runat="server" /></p>
  </custom:XHtmlForm>
</body>
</html>
