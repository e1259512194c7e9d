// Stand-in for the Ajax.NET library, which no package registry serves: only the members that
// this project calls. A page's [AjaxMethod] methods are called back on the page's own URL.
using System;
using System.Reflection;
using System.Web;
using System.Web.Script.Serialization;

namespace Ajax
{
    /// <summary>
    /// Marks a public method of a page as callable from the browser.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }

    public class Utility
    {
        /// <summary>
        /// Writes one JavaScript object named after the type, with a function for each
        /// [AjaxMethod] method: its parameters in order, then a callback that gets the result.
        /// A request that names such a method in AjaxMethod is answered with its result as JSON.
        /// </summary>
        public static void RegisterTypeForAjax(Type type)
        {
            HttpContext context = HttpContext.Current;
            string script = "var " + type.Name + " = {};" + Environment.NewLine +
                            "function AjaxCall(method, args, count) {" + Environment.NewLine +
                            "  var url = location.pathname + '?AjaxMethod=' + method;" + Environment.NewLine +
                            "  for (var i = 0; i < count; i++) url += '&a' + i + '=' + encodeURIComponent(args[i]);" + Environment.NewLine +
                            "  var request = new XMLHttpRequest();" + Environment.NewLine +
                            "  request.onload = function() { args[count](JSON.parse(request.responseText)); };" + Environment.NewLine +
                            "  request.open('GET', url);" + Environment.NewLine +
                            "  request.send();" + Environment.NewLine +
                            "}" + Environment.NewLine;

            foreach (MethodInfo method in type.GetMethods())
            {
                if (!method.IsDefined(typeof(AjaxMethodAttribute), true))
                    continue;

                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == context.Request.QueryString["AjaxMethod"])
                {
                    object[] args = new object[parameters.Length];
                    for (int i = 0; i < args.Length; i++)
                        args[i] = Convert.ChangeType(context.Request.QueryString["a" + i], parameters[i].ParameterType);

                    context.Response.ContentType = "application/json";
                    context.Response.Write(new JavaScriptSerializer().Serialize(method.Invoke(context.Handler, args)));
                    context.Response.End();
                }
                script += type.Name + "." + method.Name + " = function() { AjaxCall('" + method.Name + "', arguments, " + parameters.Length + "); };" + Environment.NewLine;
            }
            ((System.Web.UI.Page)context.Handler).ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName, script, true);
        }
    }
}
