using System;

namespace Velneto.RetailPlatform.Gui.Chromium
{
    /// <summary>
    /// The object a page's javascript reports its DOM events through: the browser exposes it under Name, its script
    /// reports each text input's focus and blur ("text_focus", "text_blur"), and a script's result comes back with the
    /// id of the request that asked for it. Each message raises CallbackMessage.
    /// </summary>
    internal class JsDomEvents : IJsObject, IJavascriptCallback
    {
        public event EventHandler<CallbackEventArgs> CallbackMessage;

        public string Name
        {
            get { return "velnetoDomEvents"; }
        }

        public string JavascriptToExecute
        {
            get
            {
                return "(function(o){if(o===null||typeof o=='undefined'||o.__velnetoHooked){return;}o.__velnetoHooked=true;" +
                       "function isText(e){if(!e||!e.tagName){return false;}var t=e.tagName.toLowerCase();if(t==='textarea'){return true;}" +
                       "if(t!=='input'){return false;}var y=(e.getAttribute('type')||'text').toLowerCase();" +
                       "return y==='text'||y==='number'||y==='password'||y==='range'||y==='search'||y==='tel'||y==='url'||y==='email';}" +
                       "document.addEventListener('focus',function(ev){if(isText(ev.target)){o.sendCallbackMessage(null,'text_focus',ev.target.id||'');}},true);" +
                       "document.addEventListener('blur',function(ev){if(isText(ev.target)){o.sendCallbackMessage(null,'text_blur',ev.target.id||'');}},true);" +
                       "})(window." + Name + ");";
            }
        }

        /// <summary>
        /// Called by the page's javascript.
        /// </summary>
        public void sendCallbackMessage(string requestId, string eventName, object data)
        {
            EventHandler<CallbackEventArgs> handler = CallbackMessage;
            if (handler != null)
            {
                handler(this, new CallbackEventArgs(requestId, eventName, data));
            }
        }
    }
}
