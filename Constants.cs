using System;
using System.Configuration;
using System.Web.Hosting;

/// <summary>
/// Values shared by the pages: permissions, tabs, page sizes and the settings of Web.config.
/// </summary>
public class Constants
{
    public enum Permission { GeneralUser = 0, Public = 1, MemberOnly = 2, Private = 3, All = 4 }

    // The values that the hidden tabNum field carries.
    public enum MainTabs { All = 0, Sent = 1, Junk = 2 }

    public enum PublicTabs { Profiles = 0, Favorites = 1 }

    public const int messagesPerPage = 10;
    public const int profilesPerPage = 10;

    public static readonly string videoDir = MapSetting("videoDir");
    public static readonly string ffmpegExecFile = ConfigurationManager.AppSettings["ffmpegExecFile"];

    // A setting that starts with "~/" is taken relative to the site folder.
    public static string MapSetting(string name)
    {
        string value = ConfigurationManager.AppSettings[name];
        if (value != null && value.StartsWith("~/"))
        {
            value = HostingEnvironment.MapPath(value).TrimEnd('/');
        }
        return value;
    }
}
