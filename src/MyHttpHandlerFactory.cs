/*
 * Picks a handler for each request by taking the URL's last path segment, cutting it at its first
 * dot and looking up that name in this assembly's MyHttpHandler namespace. A new instance is
 * created per request. Missing, abstract or non-handler types give a 404.
 */
using System;
using System.Web;

namespace MyHttpHandler
{
    public class MyHttpHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            //要求的URL页面名称
            string reqPath = url.Substring(url.LastIndexOf("/") + 1);
            //去掉扩展名
            string requestFileName = reqPath.Substring(0, reqPath.IndexOf("."));
            //需要调用的类的完整名称
            string objTypeName = "MyHttpHandler." + requestFileName;

            // With false, GetType returns null rather than throwing; e.g.
            // "/site/HelloHttpHandler.ashx" becomes "MyHttpHandler.HelloHttpHandler".
            Type handlerType = typeof(MyHttpHandlerFactory).Assembly.GetType(objTypeName, false);
            if (handlerType == null || handlerType.IsAbstract || !typeof(IHttpHandler).IsAssignableFrom(handlerType))
            {
                throw new HttpException(404, "Not Found");
            }

            //实例化对应的对象
            object obj = Activator.CreateInstance(handlerType);
            //返回实例化的对象
            return (IHttpHandler)obj;
        }

        public void ReleaseHandler(IHttpHandler handler)
        {

        }
    }
}
