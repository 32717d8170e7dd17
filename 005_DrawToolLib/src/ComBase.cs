/*
 * Base type whose virtual copy, XML save and XML load hooks have empty bodies, so they do nothing
 * unless a subclass overrides them.
 */
using System.Xml;

namespace DrawToolLib
{
    public abstract class ComBase
    {
        #region Public Members

        protected virtual void FillDrawObjectFields(ComBase combase)
        {

        }

        public virtual void SaveToXML(XmlElement node)
        {

        }

        public virtual void LoadFromXML(XmlNode node)
        {
           
        }
        #endregion
    }
}
