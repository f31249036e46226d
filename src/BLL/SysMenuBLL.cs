/*
 * Reads a two-level menu from an XML file. Each /menus/menu element becomes a top-level SysMenu,
 * and its direct item children become that menu's Children.
 */
using System.Collections.Generic;
using System.Xml;
using BiddingApp.Entity;

namespace BiddingApp.BLL
{
    /// <summary>
    /// 菜单（File\Menu.xml）
    /// </summary>
    public static class SysMenuBLL
    {
        /// <summary>
        /// 读取顶级菜单及其子菜单
        /// </summary>
        public static IList<SysMenu> GetMenus(string path)
        {
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws if the file is missing or is not well-formed XML.
            doc.Load(path);
            List<SysMenu> menus = new List<SysMenu>();
            foreach (XmlElement node in doc.SelectNodes("/menus/menu"))
            {
                SysMenu menu = ToMenu(node);
                // Children is never null; it is an empty list when a menu has no items.
                menu.Children = new List<SysMenu>();
                // The relative path "item" matches direct children only, so deeper nested items
                // are not read.
                foreach (XmlElement item in node.SelectNodes("item"))
                {
                    menu.Children.Add(ToMenu(item));
                }
                menus.Add(menu);
            }
            return menus;
        }

        /// <summary>
        /// GetAttribute returns "" for an absent attribute, so every string property ends up
        /// non-null.
        /// </summary>
        private static SysMenu ToMenu(XmlElement node)
        {
            // IsSelect is true only for exactly lowercase "true"; "True" gives false.
            return new SysMenu
            {
                Name = node.GetAttribute("name"),
                File = node.GetAttribute("file"),
                PdfFile = node.GetAttribute("pdf"),
                NamespaceName = node.GetAttribute("namespace"),
                ClassName = node.GetAttribute("class"),
                IsSelect = node.GetAttribute("isSelect") == "true"
            };
        }
    }
}
