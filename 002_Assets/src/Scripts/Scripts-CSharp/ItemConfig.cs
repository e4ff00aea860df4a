/*
 * Loads the item table from the Resources text asset at XML/Items when an ItemConfig is built. It
 * fills two lookups keyed by the integer item type, which ItemType.GetTypeByName resolves from
 * each Item's IT attribute. Every IU child becomes one ItemInfoAdvance row keyed by its LV level.
 * The Item's Name and Desc attributes become an ItemWord.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using GameLogicNew.ItemLogic;
using LitJson;
using UnityEngine;

 public class ItemConfig
    {
        #region ItemConfigMap c#constructor
        /// <summary>
        /// The outer key is the item type and the inner key is the level. For example, IT="ICPDash"
        /// resolves to 1, so ItemConfigMap[1][2] is the level-2 row of the dash pickup.
        /// </summary>
        public IDictionary<int, IDictionary<int, ItemInfoBase>> ItemConfigMap;

        public IDictionary<int, ItemWord> ItemWordConfigMap ;
        #endregion

        #region constructor
        public ItemConfig()
        {
            init();
        }
        #endregion

        #region methods

        /// <summary>
        /// 初始化配置表
        /// </summary>
        private void init()
        {
            ItemConfigMap = new Dictionary<int, IDictionary<int, ItemInfoBase>>();

            ItemWordConfigMap = new Dictionary<int, ItemWord>();

            loadXmlInfo();
        }

        /// <summary>
        /// 加载物品配置信息
        /// </summary>
        private void loadXmlInfo()
        {
            TextAsset t = (TextAsset)Resources.Load("XML/Items");
            XmlDocument doc = new XmlDocument();
            // With no resolver set, external entities and DTDs referenced by the XML are not
            // fetched.
            doc.XmlResolver = null;
            doc.LoadXml(t.text);
            XmlNodeList itemNodeList = doc.SelectNodes("Items/Item");
            XmlNode itemNode = null;
            for (int i = 0; i < itemNodeList.Count; i++)
            {
                itemNode = itemNodeList[i];
                IDictionary<int, ItemInfoBase> itemUpInfoMap = new Dictionary<int, ItemInfoBase>();

                XmlNodeList upInfoNodeList = itemNode.SelectNodes("IU");
                XmlElement upInfoNode = null;
                for (int j = 0; j < upInfoNodeList.Count; j++)
                {
                    upInfoNode = (XmlElement)upInfoNodeList[j];
                    // Floats are parsed with the invariant culture, so a decimal point reads the
                    // same under any device locale. CD, CD4Rank and PP pass a default string as
                    // the second argument.
                    ItemInfoBase itemInfo = new ItemInfoAdvance(int.Parse(upInfoNode.GetAttributeValue("LV")), upInfoNode.GetAttributeValue("UC").
                        Conver2CurrencyTypeValuePairArr(), float.Parse(upInfoNode.GetAttributeValue("EV"), CultureInfo.InvariantCulture), float.Parse(upInfoNode.GetAttributeValue("CD","0"), CultureInfo.InvariantCulture),
                        float.Parse(upInfoNode.GetAttributeValue("CD4Rank", "0"), CultureInfo.InvariantCulture), upInfoNode.GetAttributeValue("PP","GOLD:1000;").Conver2CurrencyTypeValuePairArr());
                    // Dictionary.Add throws on a repeated key, so two IU rows with the same LV
                    // inside one Item abort the load.
                    itemUpInfoMap.Add(itemInfo.Level, itemInfo);

                }
                XmlElement eNode = (XmlElement)itemNode;
                string itemTypeName = eNode.GetAttributeValue("IT");
                int tmpType = ItemType.GetTypeByName(itemTypeName);

                // A second Item with the same IT also throws here, after its levels have already
                // been parsed.
                ItemConfigMap.Add(tmpType, itemUpInfoMap);
                ItemWord itemWord = new ItemWord(tmpType, eNode.GetAttributeValue("Name"), eNode.GetAttributeValue("Desc"));
                ItemWordConfigMap.Add(tmpType, itemWord);
            }
            // The text asset is released only after every node has been read; an exception above
            // skips this call.
            Resources.UnloadAsset(t);
         }
        #endregion
    }
