// Stand-in for the PLT.XMLConfig library, which no registry serves: it reads and writes the
// program's settings file (ProductList.xml) as plain XML, with only the members MainForm calls.
using System.IO;
using System.Xml;

namespace PLT.XMLConfig {
	public class Xmlconfig {
		private XmlDocument doc = new XmlDocument();
		public ConfigSettings Settings;

		// With create set, a missing file starts an empty document.
		public Xmlconfig(string fileName, bool create) {
			if (!create || File.Exists(fileName)) doc.Load(fileName);
			Settings = new ConfigSettings(doc);
		} // close constructor

		public void Save(string fileName) {
			doc.Save(fileName);
		} // close Save
	} // close Xmlconfig

	public class ConfigSettings {
		private XmlDocument doc;

		public ConfigSettings(XmlDocument document) {
			doc = document;
		} // close constructor

		// A path such as "Settings/defaultdb" names an element below the document.
		public ConfigSetting this[string path] {
			get { return new ConfigSetting(doc, path); }
		} // close indexer
	} // close ConfigSettings

	public class ConfigSetting {
		private XmlDocument doc;
		private string path;

		public ConfigSetting(XmlDocument document, string elementPath) {
			doc = document;
			path = elementPath;
		} // close constructor

		// Reads the element's text, "" where it is missing; writing creates what is missing.
		public string Value {
			get {
				XmlNode node = doc.SelectSingleNode(path);
				return node == null ? "" : node.InnerText;
			}
			set {
				XmlNode parent = doc;
				foreach (string name in path.Split('/')) {
					XmlNode child = parent.SelectSingleNode(name);
					if (child == null) child = parent.AppendChild(doc.CreateElement(name));
					parent = child;
				} // next name
				parent.InnerText = value;
			}
		} // close Value

		public int intValue {
			set { Value = value.ToString(); }
		} // close intValue
	} // close ConfigSetting
}
