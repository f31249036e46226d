// Stand-in for the Microsoft.mshtml interop assembly: declarations only, no behaviour. Under mono WebBrowser has no
// HTML engine (Document stays null), so nothing ever yields an HTMLDocumentClass; these types let
// Infomations.peoplePro compile as written.
using System.Collections;

namespace mshtml
{
    public interface IHTMLDOMNode
    {
        IHTMLDOMNode parentNode { get; }
        IHTMLDOMNode removeChild(IHTMLDOMNode oldChild);
    }

    public interface IHTMLElement
    {
        object getAttribute(string strAttributeName, int lFlags);
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
    }

    public interface IHTMLDocument3
    {
        IHTMLElementCollection getElementsByTagName(string v);
    }

    /// <summary>The document object behind WebBrowser.Document.DomDocument; declared, never instantiated here.</summary>
    public abstract class HTMLDocumentClass : IHTMLDocument3
    {
        public abstract IHTMLElementCollection getElementsByTagName(string v);
    }
}
