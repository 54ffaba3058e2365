#region Using
#endregion

namespace eDocPluginPdfSecurity
{
	#region PCItem
	/// <summary>
	/// Printer-Chain item, used to report a printer and chain.
	/// </summary>
	public class PCItem
	{
		/// <summary>
		/// Both default to "" so the ToLower comparisons don't meet null on unset items.
		/// </summary>
		public string printer = "";
		public string chain = "";

		#region PCItem
		/// <summary>
		/// Initializes an instance of the <see cref="PCItem"/> class.
		/// </summary>
		public PCItem()
		{
		}
		#endregion // PCItem
	}
	#endregion // PCItem
}
