#region Using
using System;
using System.Collections.Generic;
#endregion // Using

namespace eDocPluginPdfSecurity
{
	#region PCList
	/// <summary>
	/// List of "printer-chain" names.
	/// </summary>
	public class PCList
	{
		private List<PCItem> list = new List<PCItem>();

		#region PCList
		/// <summary>
		/// Initializes an instance of the <see cref="PCList"/> class.
		/// </summary>
		public PCList()
		{
		}
		#endregion // PCList

		#region List
		public List<PCItem> List
		{
			// Returns the internal list itself, so callers' changes affect this PCList.
			get { return list; }
		}
		#endregion

		#region Add
		/// <summary>
		/// Adds the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Add(PCItem item)
		{
			list.Add(item);
		}
		#endregion

		#region Add
		/// <summary>
		/// Adds the specified printer.
		/// </summary>
		/// <param name="printer">The printer.</param>
		/// <param name="chain">The chain.</param>
		public void Add(string printer, string chain)
		{
			PCItem item = new PCItem();
			item.printer = printer;
			item.chain = chain;
			list.Add(item);
		}
		#endregion

		#region List(printer)
		/// <summary>
		/// Lists the specified printer.
		/// </summary>
		/// <param name="printer">The printer name.</param>
		/// <returns>List of chain names for a specific printer.</returns>
		public List<PCItem> ListPrinter(string printer)
		{
			// A new list is built each time; it is empty when no printer matches. The items
			// themselves are shared.
			List<PCItem> list = new List<PCItem>();
			if (this.list != null)
			{
				foreach (PCItem item in this.list)
				{
					// Printer names are compared case-insensitively.
					if (printer.ToLower() == item.printer.ToLower())
					{
						list.Add(item);
					}
				}
			}
			return list;
		}
		#endregion // List(printer)
	}
	#endregion // PCList
}
