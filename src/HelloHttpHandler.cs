/*
 * Answers a request by storing a value in session state and writing a fixed text reply.
 */
using System.Web;
using System.Web.SessionState;

namespace MyHttpHandler
{
    /// <summary>
    /// Implementing IRequiresSessionState is what gives ProcessRequest a non-null context.Session
    /// to write to.
    /// </summary>
    public class HelloHttpHandler : IHttpHandler,IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Session["s"] = "s";
            context.Response.Write("我是经过HelloHttpHandler处理的！");
        }
    }
}
