using System.Collections.Generic;

namespace DordaTia.CodeAssistant.Common
{
	/// <summary>
	/// One node of a recursive tree. ChildNodes starts out null, not empty.
	/// </summary>
	public class TreeNodes
	{
		/// <summary>
		/// 节点名称
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// 节点物理次寻址
		/// </summary>
		public string Path { get; set; }
		/// <summary>
		/// 子节点
		/// </summary>
		public List<TreeNodes> ChildNodes{ get; set; }
	}
}
