// Stand-in for the PlistCS helper: reads and writes property lists by handing on to plist-cil.
using System.IO;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		/// <summary>The file's root as plain objects: a Dictionary&lt;string, object&gt; for a dict.</summary>
		public static object readPlist(string path) { return PropertyListParser.Parse(path).ToObject(); }

		public static void writeXml(object value, string path) { PropertyListParser.SaveAsXml(NSObject.Wrap(value), new FileInfo(path)); }
	}
}
