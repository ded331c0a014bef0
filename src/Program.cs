using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Mono.Data.Sqlite;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// The start: does the web host's part for this screen and no more. It listens on 127.0.0.1 at the
	/// configured Port and runs UID02104AUI once for each request.
	/// </summary>
	public static class Program
	{
		private const string ZFILE_NAME = "Program";

		// Read from the .config file: once a request runs, System.Web answers ConfigurationManager's own calls
		private static readonly Configuration Settings = ConfigurationManager.OpenMappedExeConfiguration(
			new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile }, ConfigurationUserLevel.None);

		public static void Main()
		{
			CreateDatabase();
			HttpListener oListener = new HttpListener();
			oListener.Prefixes.Add("http://127.0.0.1:" + Settings.AppSettings.Settings["Port"].Value + "/");
			oListener.Start();
			Console.WriteLine("UID02104A listens on " + string.Join(" ", oListener.Prefixes));
			while (true)
			{
				HttpListenerContext oContext = oListener.GetContext();
				string cQuery = oContext.Request.Url.Query.TrimStart('?');
				string cForm = new StreamReader(oContext.Request.InputStream).ReadToEnd();
				byte[] oHtml;
				try
				{
					oHtml = Encoding.UTF8.GetBytes(Handle(cQuery == "" || cForm == "" ? cQuery + cForm : cQuery + "&" + cForm));
				}
				catch (Exception oEx)
				{
					ZZTrace.Error(ZFILE_NAME, oEx);
					oContext.Response.StatusCode = 500;
					oHtml = Encoding.UTF8.GetBytes(oEx.Message);
				}
				oContext.Response.ContentType = "text/html; charset=utf-8";
				oContext.Response.OutputStream.Write(oHtml, 0, oHtml.Length);
				oContext.Response.Close();
			}
		}

		/// <summary>
		/// One request: the query and the posted form in, the page's HTML out.
		/// </summary>
		public static string Handle(string cQuery)
		{
			StringWriter oWriter = new StringWriter();
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", cQuery), new HttpResponse(oWriter));
			UID02104AUI oAction = new UID02104AUI();
			oAction.OnInit(HttpContext.Current);
			oAction.Process();
			oAction.Render(new HtmlTextWriter(oWriter));
			return oWriter.ToString();
		}

		/// <summary>
		/// Makes the database from the SQL files, the framework's and this screen's, when it has no tables yet.
		/// </summary>
		public static void CreateDatabase()
		{
			using (SqliteConnection oConnection = new SqliteConnection(Settings.ConnectionStrings.ConnectionStrings[Settings.AppSettings.Settings["DbName"].Value].ConnectionString))
			{
				oConnection.Open();
				SqliteCommand oCommand = oConnection.CreateCommand();
				oCommand.CommandText = "SELECT COUNT(*) FROM sqlite_master";
				if (Convert.ToInt32(oCommand.ExecuteScalar()) > 0) return;
				foreach (string cFile in new[] { "ZZFRAMEWORK.sql", "UID02104A.sql" })
				{
					oCommand.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cFile));
					oCommand.ExecuteNonQuery();
				}
			}
		}
	}
}
