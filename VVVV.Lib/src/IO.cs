using System;
using System.IO;

using VVVV.Core;


namespace VVVV.Lib
{
	public static class IO
	{
		/// <summary>
		/// Writes a text file.
		/// </summary>
		/// <param name="fileName">The file name of the file to write.</param>
		/// <param name="content">The text content of the file to write.</param>
		/// <param name="doIt">If true, file writing is executed.</param>
		/// <returns>Always true.</returns>
		[Node]
		public static bool WriteToFile(String fileName = "d:\\bullshit.txt", String content = "test", bool doIt = false)
		{
			// Nothing is written unless doIt is true. The file is overwritten, not appended to.
			if (doIt)
			{
				using (StreamWriter sw = new StreamWriter(fileName))
				{
					sw.Write(content);
				}
			}

			// The result does not show whether anything was written.
			return true;
		}
	}
}
