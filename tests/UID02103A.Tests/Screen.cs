using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02103A.Tests
{
  /// <summary>
  /// A browser on the screen, as stubs/WebHost serves it: each post sends the last page's fields with
  /// the event that a button sets. Each screen starts on a fresh database (the DbName of App.config).
  /// </summary>
  public class Screen
  {
    public const string DB = "UID02103A.Tests.db";
    public string Page = "";

    public Screen(params string[] sql)
    {
      File.Delete(DB);
      WebHost.Program.CreateDatabase(DB);
      foreach (string statement in sql)
      {
        Column(statement);
      }
    }

    /// <summary>Runs SQL on the database and gives the first column of its rows.</summary>
    public static List<string> Column(string sql)
    {
      List<string> values = new List<string>();
      using (SqliteConnection connection = new SqliteConnection("Data Source=" + DB))
      {
        connection.Open();
        using (SqliteCommand command = new SqliteCommand(sql, connection))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            values.Add(reader.IsDBNull(0) ? null : reader.GetValue(0).ToString());
          }
        }
      }
      return values;
    }

    public Screen Open(string query = "ZZLiveBlock=DEMO")
    {
      Page = WebHost.Program.Serve(query);
      return this;
    }

    public Screen Post(string eventArgs, string eventStatus, params string[] nameValues)
    {
      Dictionary<string, string> fields = Fields();
      fields["ZZEventArgs"] = eventArgs;
      fields["ZZEventStatus"] = eventStatus;
      for (int i = 0; i < nameValues.Length; i += 2)
      {
        fields[nameValues[i]] = nameValues[i + 1];
      }
      return Open(string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value))));
    }

    /// <summary>Posts what the button of the caption sets in its onclick: the fields it fills and its event.</summary>
    public Screen Click(string caption)
    {
      string onclick = HttpUtility.HtmlDecode(Regex.Match(Page, "onclick=\"([^\"]*)\"[^>]*>" + Regex.Escape(caption) + "</button>").Groups[1].Value);
      List<string> nameValues = new List<string>();
      foreach (Match set in Regex.Matches(onclick, "this\\.form\\.(\\w+)\\.value='([^']*)'"))
      {
        nameValues.Add(set.Groups[1].Value);
        nameValues.Add(set.Groups[2].Value);
      }
      Match zzEvent = Regex.Match(onclick, "ZZEvent\\('([^']*)','([^']*)','([^']*)'\\)");
      nameValues.Add("ZZEventOpts");
      nameValues.Add(zzEvent.Groups[3].Value);
      return Post(zzEvent.Groups[1].Value, zzEvent.Groups[2].Value, nameValues.ToArray());
    }

    public Dictionary<string, string> Fields()
    {
      Dictionary<string, string> fields = new Dictionary<string, string>();
      foreach (Match input in Regex.Matches(Page, "<input([^>]*)>"))
      {
        Dictionary<string, string> attributes = Regex.Matches(input.Groups[1].Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>()
            .ToDictionary(a => a.Groups[1].Value, a => HttpUtility.HtmlDecode(a.Groups[2].Value));
        string type, value;
        attributes.TryGetValue("type", out type);
        attributes.TryGetValue("value", out value);
        if (attributes.ContainsKey("name") && (type != "checkbox" || input.Value.Contains(" checked")))
        {
          fields[attributes["name"]] = value ?? "";
        }
      }
      foreach (Match select in Regex.Matches(Page, "<select name=\"([^\"]*)\">(.*?)</select>"))
      {
        Match selected = Regex.Match(select.Groups[2].Value, "<option value=\"([^\"]*)\" selected");
        fields[select.Groups[1].Value] = selected.Success ? selected.Groups[1].Value : "";
      }
      return fields;
    }

    public string this[string name]
    {
      get { return Fields()[name]; }
    }

    public string Code
    {
      get { return this["Txt_CLASSTM_CLASS_CODE"]; }
    }

    public List<string> Errors
    {
      get { return Regex.Matches(Page, "<li>(.*?)</li>").Cast<Match>().Select(m => HttpUtility.HtmlDecode(m.Groups[1].Value).Trim()).ToList(); }
    }

    /// <summary>The codes of the grid's rows, the current one marked with "&gt;".</summary>
    public List<string> Grid
    {
      get
      {
        return Regex.Matches(Page, "<tr( class=\"ZZPointer\")?><td><button[^>]*>([^<]*)</button>").Cast<Match>()
            .Select(m => (m.Groups[1].Success ? ">" : "") + m.Groups[2].Value).ToList();
      }
    }

    /// <summary>The row key that the grid's row of the code posts with PICKUP.</summary>
    public string RowKey(string code)
    {
      return Regex.Match(Page, "PICKUP&#39;,&#39;VIEW&#39;,&#39;([^&]*)&#39;\\)\">" + code + "<").Groups[1].Value;
    }
  }
}
