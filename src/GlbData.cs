/*
 * Keeps one process-wide XML log in memory and rewrites OutLog.xml after every entry. Both AddLog
 * overloads create the document with an OutLog root on first use, then append an element with the
 * text in a message attribute.
 */
using System.Xml;

namespace ZTOrderToSAP
{
	class GlbData
	{
        public enum LogType { Info, Warning, Error }
        public static XmlDocument TracesFile = null;
        public static XmlElement TracesParentNode = null;
        public static void AddLog(string message)
        {
            if (TracesFile == null)
            {
                TracesFile = new XmlDocument();
                TracesParentNode = TracesFile.CreateElement("OutLog");
                TracesFile.AppendChild(TracesParentNode);
            }
            // This overload always names the element Error, whatever the severity. The other
            // overload names it after the LogType value.
            var el = TracesFile.CreateElement("Error");
            el.SetAttribute("message", message);
            TracesParentNode.AppendChild(el);
            // Each call saves the whole document again, relative to the working directory,
            // replacing the earlier file.
            TracesFile.Save("OutLog.xml");
        }

        public static void AddLog(string message, LogType logType)
        {
            if (TracesFile == null)
            {
                TracesFile = new XmlDocument();
                TracesParentNode = TracesFile.CreateElement("OutLog");
                TracesFile.AppendChild(TracesParentNode);
            }
            var el = TracesFile.CreateElement(logType.ToString());
            el.SetAttribute("message", message);
            TracesParentNode.AppendChild(el);
            TracesFile.Save("OutLog.xml");
        }
    }
}
