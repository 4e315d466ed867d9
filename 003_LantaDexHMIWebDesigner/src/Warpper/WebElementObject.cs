/*
 * Three string properties, KEY, ParentName and Name, with no logic.
 */
using System;

namespace LantaDex.HMI.WebDesigner.Warpper
{
	public class WebElementObject {
		public String KEY { get; set; }
		public String ParentName { get; set; }
		public String Name { get; set; }
	}
}
