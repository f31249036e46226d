using System.Collections.Generic;

namespace BiddingApp.Entity
{
    /// <summary>
    /// 菜单
    /// </summary>
    public class SysMenu
    {
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// html/doc模板文件（File\Html下）
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// PDF文件
        /// </summary>
        public string PdfFile { get; set; }

        /// <summary>
        /// 窗体命名空间
        /// </summary>
        public string NamespaceName { get; set; }

        /// <summary>
        /// 窗体类名
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect { get; set; }

        /// <summary>
        /// 子菜单
        /// </summary>
        public IList<SysMenu> Children { get; set; }
    }
}
