// Stand-in for the web server (Debian's XSP does not start on this Mono): an HttpListener on 127.0.0.1
// that hands each request for /UID02103A.aspx to the screen, the posted body merged into the query string.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;

namespace WebHost
{
  public static class Program
  {
    public static void Main()
    {
      string cDbName = ConfigurationManager.AppSettings["DbName"];
      if (!File.Exists(cDbName))
      {
        CreateDatabase(cDbName);
      }
      string cPrefix = "http://127.0.0.1:" + ConfigurationManager.AppSettings["Port"] + "/";
      HttpListener objListener = new HttpListener();
      objListener.Prefixes.Add(cPrefix);
      objListener.Start();
      Console.WriteLine("UID02103A at " + cPrefix + "UID02103A.aspx?ZZLiveBlock=DEMO");
      while (true)
      {
        HttpListenerContext objContext = objListener.GetContext();
        // The posted fields take the place of the address's fields of the same name.
        VContexts objFields = new VContexts(objContext.Request.Url.Query);
        using (StreamReader objReader = new StreamReader(objContext.Request.InputStream))
        {
          VContexts objPosted = new VContexts(objReader.ReadToEnd());
          foreach (string cName in objPosted.AllKeys)
          {
            objFields[cName] = objPosted[cName];
          }
        }
        string cQuery = objFields.ToString();
        string cPage;
        try
        {
          objContext.Response.StatusCode = 404;
          cPage = "Not found";
          if (objContext.Request.Url.AbsolutePath == "/UID02103A.aspx")
          {
            cPage = Serve(cQuery);
            objContext.Response.StatusCode = 200;
          }
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine(ex);
          objContext.Response.StatusCode = 500;
          cPage = HttpUtility.HtmlEncode(ex.Message);
        }
        byte[] bytes = Encoding.UTF8.GetBytes(cPage);
        objContext.Response.ContentType = "text/html; charset=utf-8";
        objContext.Response.OutputStream.Write(bytes, 0, bytes.Length);
        objContext.Response.Close();
      }
    }
    /// <summary>
    /// Runs the screen on one request, its fields given as a query string, and gives the page written.
    /// </summary>
    public static string Serve(string cQuery)
    {
      StringWriter objWriter = new StringWriter();
      HttpContext objContext = new HttpContext(new HttpRequest("UID02103A.aspx", "http://127.0.0.1/UID02103A.aspx", cQuery), new HttpResponse(objWriter));
      HttpContext.Current = objContext;
      new UID02103AUI().ProcessRequest(objContext);
      return objWriter.ToString();
    }
    /// <summary>
    /// Makes the database from ixlelin.sql and UID02103A.sql beside the program.
    /// </summary>
    public static void CreateDatabase(string cDbName)
    {
      string cDir = AppDomain.CurrentDomain.BaseDirectory;
      using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + cDbName))
      {
        objConnection.Open();
        using (SqliteCommand objCommand = objConnection.CreateCommand())
        {
          objCommand.CommandText = File.ReadAllText(Path.Combine(cDir, "ixlelin.sql")) + File.ReadAllText(Path.Combine(cDir, "UID02103A.sql"));
          objCommand.ExecuteNonQuery();
        }
      }
    }
  }
}
