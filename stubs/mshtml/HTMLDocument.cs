// Stand-in for mshtml, the page DOM of Internet Explorer, which can't run here. A document is
// built from HTML text and a URL; HtmlAgilityPack parses the text and holds the tree, and
// documentElement.outerHTML reads the whole page back. Only the members the add-on calls are here.
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace mshtml
{
    public interface IHTMLDOMNode
    {
    }

    public interface IHTMLElement
    {
        string outerHTML { get; }

        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);
    }

    public interface IHTMLScriptElement
    {
        string text { set; }
    }

    public interface IHTMLStyleSheet
    {
        string cssText { set; }
    }

    public interface IHTMLStyleElement
    {
        IHTMLStyleSheet styleSheet { get; }
    }

    public class HTMLLocation
    {
        public string pathname { get; internal set; }
    }

    public class HTMLDocument
    {
        private readonly HtmlDocument m_document = new HtmlDocument();

        public HTMLDocument(string html, string url)
        {
            m_document.LoadHtml(html);
            location = new HTMLLocation { pathname = new Uri(url).AbsolutePath };
        }

        public HTMLLocation location { get; private set; }

        public IHTMLElement documentElement
        {
            get { return new HTMLElement(m_document.DocumentNode); }
        }

        public List<IHTMLElement> getElementsByTagName(string v)
        {
            return m_document.DocumentNode.Descendants(v).Select(n => (IHTMLElement)new HTMLElement(n)).ToList();
        }

        public IHTMLElement createElement(string eTag)
        {
            return new HTMLElement(m_document.CreateElement(eTag));
        }

        public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
        {
            m_document.DocumentNode.AppendChild(((HTMLElement)newChild).m_node);
            return newChild;
        }
    }

    // One class serves every element interface; a style element is its own style sheet.
    public class HTMLElement : IHTMLElement, IHTMLDOMNode, IHTMLScriptElement, IHTMLStyleElement, IHTMLStyleSheet
    {
        internal readonly HtmlNode m_node;

        internal HTMLElement(HtmlNode node)
        {
            m_node = node;
        }

        public string outerHTML
        {
            get { return m_node.OuterHtml; }
        }

        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
        {
            m_node.SetAttributeValue(strAttributeName, Convert.ToString(AttributeValue));
        }

        public string text
        {
            set
            {
                m_node.RemoveAllChildren();
                m_node.AppendChild(m_node.OwnerDocument.CreateTextNode(value));
            }
        }

        public IHTMLStyleSheet styleSheet
        {
            get { return this; }
        }

        public string cssText
        {
            set { text = value; }
        }
    }
}
