/*
 * Holds two string forms of one script, under JS and VB names.
 */
using System;

namespace LantaDex.HMI.WebDesigner.Warpper
{
	public class ScriptContent {
		public String JSScript { set; get; }
		public String VBScript { set; get; }
	}
}
