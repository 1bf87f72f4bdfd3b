/// <summary>
/// Z file catch data.
/// đọc ghi dữ liệu
/// </summary>
public class ZFileCatchData
{
		public object data;
		/// <summary>
		/// Starts true; CopyDirectory sets it false and puts the exception text in message.
		/// </summary>
		public bool state = true;
		public string message = string.Empty;
}
