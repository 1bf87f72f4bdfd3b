/*
 * Provides network time, device time, and string and span conversions for DateTime. GetBeijingTime
 * blocks on a web request, pulls a seconds-since-1970 timestamp out of the reply and adds it to
 * the 1970 epoch as converted by the current time zone. If no timestamp matches it falls back to
 * the device clock, while a network error propagates as an exception. The other members wrap
 * DateTime.Now, a fixed yyyy-MM-dd HH:mm:ss format, DateTime.Parse and subtraction.
 */
using System;  
using System.Net;  
using System.IO;  
using System.Text;  
using System.Text.RegularExpressions;

/// <summary>
/// Date time tool.
/// </summary>
public class DateTimeTool
{
    public DateTimeTool ()
    {
    }
	/// <summary>
	/// Gets the beijing time.
	/// 得到北京时间
	/// </summary>
	/// <returns>The beijing time.</returns>
	public static DateTime GetBeijingTime()
	{
		DateTime dt;
		
		WebRequest wrt = WebRequest.Create("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2");
		// GetResponse blocks the calling thread until the server answers and throws on network or
		// HTTP errors, and nothing in this method catches that.
		WebResponse wrp = wrt.GetResponse();
		
		string html = string.Empty;
		
		
		using (Stream stream = wrp.GetResponseStream())
		{
			using (StreamReader sr = new StreamReader(stream, Encoding.UTF8)) 
			{
				html = sr.ReadToEnd();
			}
		}
		
		// The first ten digits after 0= are taken as whole seconds and the rest are dropped, so a
		// match needs at least eleven digits in a row.
		Regex reg = new Regex(@"0=(?<timestamp>\d{10})\d+");
		Match match = reg.Match(html);
		
		if (match.Success)
		{
			dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			// Appending seven zeros multiplies the seconds by 10,000,000, which turns them into
			// 100-nanosecond ticks: 1,500,000,000 seconds becomes 15,000,000,000,000,000 ticks.
			long timeStamp = long.Parse(match.Groups["timestamp"].Value + "0000000");
			TimeSpan toNow = new TimeSpan(timeStamp);
			return dt.Add(toNow);
		}
		
		return DateTime.Now;
	}
	/// <summary>
	/// Gets the now time.
	/// 得到本机的时间 （当前）
	/// </summary>
	/// <value>The now time.</value>
	public static DateTime NowTime {
			get {
					return DateTime.Now;
			}
	}
	//时间转换 - DateTime -> string
	/// <summary>
	/// Dates the time to string.
	/// </summary>
	/// <returns>The time to string.</returns>
	/// <param name="time">Time.</param>
	public static string DateTimeToString(DateTime time){
		// HH gives the 24-hour clock, and the text carries no time zone, so reading it back
		// through StringToDateTime gives a value of unspecified kind.
		return time.ToString("yyyy-MM-dd HH:mm:ss");
	}
	//时间转换 - string -> DateTime
	/// <summary>
	/// Strings to date time.
	/// </summary>
	/// <returns>The to date time.</returns>
	/// <param name="time">Time.</param>
	public static DateTime StringToDateTime(string time){
		// Parsing follows the current culture and throws FormatException on text it can't read.
		return DateTime.Parse (time);
	}
	// - DateTime
	/// <summary>
	/// Times the span for date time.
	/// </summary>
	/// <returns>The span for date time.</returns>
	/// <param name="startTime">Start time.</param>
	/// <param name="endTime">End time.</param>
	public static TimeSpan TimeSpanForDateTime(DateTime startTime, DateTime endTime){
		// The result is negative when endTime is earlier than startTime.
		return endTime - startTime;
	}

    /// <summary>
    /// Times the span for date time.
    /// </summary>
    /// <returns>The span for date time.</returns>
    /// <param name="startTime">Start time.</param>
    /// <param name="endTime">End time.</param>
    public static TimeSpan TimeSpanForDateTime(string startTime, DateTime endTime)
    {
        return endTime - StringToDateTime(startTime);
    }
}
