// Stand-in for the program's business server: the OData task feed behind
// Common.WCFDataServiceRefrence, an HttpListener answering GET on the entity set, with a $filter
// of "Property eq value" conditions joined by "and", as an Atom feed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Common.WCFDataServiceRefrence;

namespace BusinessService
{
    public class TaskFeed : IDisposable
    {
        private const string strEntitySet = "edmxWorkFlowActivityView";
        private const string strCondition = @"(\w+) eq ('(?:[^']|'')*'|-?\d+)";
        private static readonly XNamespace atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace d = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        private static readonly XNamespace m = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
        private readonly HttpListener listener = new HttpListener();
        private readonly BusinessData data;
        private readonly string strRoot;

        public TaskFeed(BusinessData data, int intPort)
        {
            this.data = data;
            strRoot = "http://127.0.0.1:" + intPort + "/TaskFeed/";
            listener.Prefixes.Add(strRoot);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(s => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string strPath = context.Request.Url.AbsolutePath;
                string strSet = strPath.Substring(strPath.LastIndexOf('/') + 1).Replace("()", "");
                // Only $filter is read. $top, $skip, $orderby and other query options are ignored,
                // and a key lookup such as edmxWorkFlowActivityView(5) gives 404, whereas a WCF
                // Data Services feed honours them.
                List<edmxWorkFlowActivityView> rows = strSet == strEntitySet ? Select(context.Request.QueryString["$filter"]) : null;
                if (rows == null)
                {
                    response.StatusCode = strSet == strEntitySet ? 400 : 404;
                }
                else
                {
                    byte[] body = Encoding.UTF8.GetBytes(Feed(rows).ToString(SaveOptions.DisableFormatting));
                    response.ContentType = "application/atom+xml;charset=utf-8";
                    response.AddHeader("DataServiceVersion", "1.0;");
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                response.StatusCode = 500;
            }
            response.Close();
        }

        /// <summary>
        /// The tasks the filter selects; null when the filter is not of the supported form.
        /// </summary>
        public List<edmxWorkFlowActivityView> Select(string strFilter)
        {
            IEnumerable<edmxWorkFlowActivityView> rows = data.Tasks;
            strFilter = strFilter ?? "";
            // A filter with anything beyond eq conditions joined by and gives null, and so 400.
            // WCF Data Services also accepts ne, gt, lt, or, not and functions such as
            // substringof.
            if (Regex.Replace(Regex.Replace(strFilter, strCondition, ""), @"[()\s]|\band\b", "").Length > 0)
            {
                return null;
            }
            foreach (Match condition in Regex.Matches(strFilter, strCondition))
            {
                PropertyInfo property = typeof(edmxWorkFlowActivityView).GetProperty(condition.Groups[1].Value);
                if (property == null)
                {
                    return null;
                }
                string strValue = condition.Groups[2].Value;
                strValue = strValue.StartsWith("'") ? strValue.Substring(1, strValue.Length - 2).Replace("''", "'") : strValue;
                // Values are compared as strings through Convert.ToString, so an Int32 property
                // matches the literal '5'. A WCF Data Services feed type-checks the literal
                // against the property and rejects such a mismatch.
                rows = rows.Where(r => Convert.ToString(property.GetValue(r, null)) == strValue);
            }
            return rows.ToList();
        }

        private XElement Feed(List<edmxWorkFlowActivityView> rows)
        {
            string strUpdated = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            return new XElement(atom + "feed",
                new XAttribute(XNamespace.Xml + "base", strRoot),
                new XAttribute(XNamespace.Xmlns + "d", d), new XAttribute(XNamespace.Xmlns + "m", m),
                new XElement(atom + "id", strRoot + strEntitySet),
                new XElement(atom + "title", strEntitySet),
                new XElement(atom + "updated", strUpdated),
                rows.Select(r => new XElement(atom + "entry",
                    new XElement(atom + "id", strRoot + strEntitySet + "(" + r.WorkFlowActivityId + ")"),
                    new XElement(atom + "title"),
                    new XElement(atom + "updated", strUpdated),
                    new XElement(atom + "author", new XElement(atom + "name")),
                    new XElement(atom + "link", new XAttribute("rel", "edit"), new XAttribute("href", strEntitySet + "(" + r.WorkFlowActivityId + ")")),
                    new XElement(atom + "content", new XAttribute("type", "application/xml"),
                        new XElement(m + "properties", typeof(edmxWorkFlowActivityView).GetProperties().Select(p => Property(p, p.GetValue(r, null))))))));
        }

        private static XElement Property(PropertyInfo property, object value)
        {
            XElement element = new XElement(d + property.Name, value);
            if (property.PropertyType == typeof(int))
            {
                element.Add(new XAttribute(m + "type", "Edm.Int32"));
            }
            else if (value == null)
            {
                element.Add(new XAttribute(m + "null", "true"));
            }
            return element;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
