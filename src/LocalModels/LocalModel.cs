using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace LocalModels
{
    /// <summary>
    /// 本地模型: one design table, read on first use from Resources "LocalModels/<file>" (XML,
    /// a row element per row, an attribute per bean field). Rows keep the file's order; for a
    /// repeated key the first row wins.
    /// </summary>
    public abstract class LocalModel<TBean, TKey> where TBean : LocalBean
    {
        private List<TBean> m_elements;
        private Dictionary<TKey, TBean> m_elementDic;

        public LocalModel()
        {
        }

        protected abstract BeanBuilder GetBuilder();

        protected abstract TKey GetBeanKey(TBean bean);

        public IList<TBean> GetAllElements()
        {
            Load();
            return m_elements;
        }

        /// <summary>
        /// The row of that key, or null when there is none.
        /// </summary>
        public TBean GetElementById(TKey id)
        {
            Load();
            TBean bean;
            m_elementDic.TryGetValue(id, out bean);
            return bean;
        }

        private void Load()
        {
            if (m_elements != null)
            {
                return;
            }
            m_elements = new List<TBean>();
            m_elementDic = new Dictionary<TKey, TBean>();

            BeanBuilder builder = GetBuilder();
            TextAsset asset = LoadManager.Load<TextAsset>("LocalModels/" + builder.GetFilename());
            if (asset == null)
            {
                Debug.LogWarning("LocalModel: no table LocalModels/" + builder.GetFilename());
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(asset.text);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement row = node as XmlElement;
                if (row == null)
                {
                    continue;
                }
                TBean bean = (TBean)builder.createBean();
                bean.Fill(row);
                m_elements.Add(bean);
                TKey key = GetBeanKey(bean);
                if (!m_elementDic.ContainsKey(key))
                {
                    m_elementDic.Add(key, bean);
                }
            }
        }
    }
}

// WarningViewModule names this namespace in a using; no type of it is used.
namespace LocalModels.LocalModel
{
}
