using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Drawing;

namespace MyHttpHandler
{
    /// <summary>
    /// Keeps the drawn code in the session under "ValidateCode", so a form can check the typed code.
    /// </summary>
    public class ValidateCodeHttpHandler : IHttpHandler,IRequiresSessionState
    {
        /// <summary>
        /// 图片的外观（长度，字体）
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "image/gif";
            Bitmap image = new Bitmap(200, 60);
            Graphics g = Graphics.FromImage(image);
            g.FillRectangle(Brushes.White, 0, 0, 200, 60);

            //设置图片样式
            Font fn = new Font(FontFamily.GenericSerif, 48, FontStyle.Bold, GraphicsUnit.Pixel);
            Random r = new Random(); //为随机的高度提供种子

            //生成一个一个随机码-------------------------------start
            string sCode = "ABCDEFGHIJKLMNPQRSTUVWXYZ";
            string s;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 5; i++)
            {
                // Picks one of the 25 letters; the upper bound of Next is exclusive.
                s = sCode.Substring(r.Next(0, sCode.Length), 1);
                sb.Append(s);
                // Letters are 38 pixels apart, so five of them span about 190 of the 200 pixels;
                // each sits 0 to 14 pixels down.
                g.DrawString(s, fn, Brushes.Black, i * 38, r.Next(0, 15));
            }
            context.Session["ValidateCode"] = sb.ToString();
            //生成一个一个随机码-------------------------------end
            //绘制干扰线
            Pen pen = new Pen(Color.Black, 2);
            for (int i = 0; i < 6; i++)
            {
                // Each end point falls within x 0 to 198 and y 0 to 58, always inside the bitmap.
                g.DrawLine(pen, new Point(r.Next(0, 199), r.Next(0, 59)), new Point(r.Next(0, 199), r.Next(0, 59)));
            }

            image.Save(context.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Gif);
            // Frees the GDI handles before End, which does not return.
            pen.Dispose();
            fn.Dispose();
            g.Dispose();
            image.Dispose();
            // Stops the response so nothing is written after the image bytes.
            context.Response.End();
        }

        public bool IsReusable
        {
            get { return true; }
        }
    }
}
