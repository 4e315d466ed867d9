/*
 * Holds two string forms of one expression, under JS and VB names.
 */
using System;

namespace LantaDex.HMI.WebDesigner.Warpper
{
	public class ExpressionContent
	{
		public String JSExpression { set; get; }
		public String VBExpression { set; get; }
	}
}
