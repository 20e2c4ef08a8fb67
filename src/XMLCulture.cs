/*
 * Loads one language file when constructed and answers XPath lookups on it. The file is picked
 * from the Language folder beside the program by the thread's UI culture name, with en-US.xml used
 * when that file is missing.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace NtripCaster
{
    /// <summary>
    /// 按当前线程的界面语言读取Language目录下的语言文件，没有该语言时用英文
    /// </summary>
    public class XMLCulture
    {
        private XmlDocument xmlDoc = new XmlDocument();

        public XMLCulture()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            string file = Path.Combine(dir, Thread.CurrentThread.CurrentUICulture.Name + ".xml");
            // Only the exact culture file is tried: a missing zh-CN.xml goes straight to
            // en-US.xml, not to zh.xml.
            if (!File.Exists(file))
                file = Path.Combine(dir, "en-US.xml");
            xmlDoc.Load(file);
        }

        /// <summary>
        /// 返回XPath所指结点的文本，没有该结点时返回空串
        /// </summary>
        public string getSingleNodeValue(string xpath)
        {
            XmlNode node = xmlDoc.SelectSingleNode(xpath);
            return node == null ? "" : node.InnerText;
        }

        /// <summary>
        /// 定位状态的描述
        /// </summary>
        public string getPosDesr(PosState posState)
        {
            return getSingleNodeValue("/Document/Main/PosState/" + posState.ToString());
        }
    }
}
