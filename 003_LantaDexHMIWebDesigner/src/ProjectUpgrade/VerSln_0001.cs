/*
 * Upgrade step that rewrites the window JSON files of a project. For every file it takes each node
 * whose Type is AnalogValueStringAnimation and turns each plain Value in that node's
 * ExpressionTable into a typed object, then writes the file back. Reading, finding the files and
 * writing are done through methods of the base class, and the node search is done by BaseConvert.
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using System;
using System.Windows.Markup;
using Newtonsoft.Json;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class VerSln_0001 : VerSln_0000
    {
        /// <summary>
        /// The base constructor receives the two version strings "0000" and "0001".
        /// </summary>
        public VerSln_0001() : base("0000", "0001")
        { }
        public override void UpdateWindows()
        {
            // Each file is read, changed in memory and then written back before the next file is
            // handled.
            GetJsonFilePaths().ForEach(ff =>
            {
                JObject jsonObject = ReadJsonFile(ff);

                BaseConvert.GetInstance(ConvertType.HMIAnimation).CustomChange(jsonObject, ConvertCondition.FindSpecifiedPropertyValue("Type", "AnalogValueStringAnimation"), node =>
                {
                    try
                    {
                        var ExpressionTable = (JArray)node.GetValue("ExpressionTable");
                        ExpressionTable.ToList().ForEach(ex => {
                            JObject kvp = ex as JObject;
                            JValue kvpvalue = (JValue)kvp.GetValue("Value");
                            var text = Convert.ToString(kvpvalue.Value);
                            var ctext = text.Trim();

                            JObject o = null;
                            // Text is treated as an expression only when, once trimmed, it is
                            // wrapped in braces and mentions both VBExpression and JSExpression;
                            // it is then parsed as JSON and tagged Type "Expression".
                            if (ctext.StartsWith("{") && ctext.EndsWith("}") && ctext.Contains("VBExpression") && ctext.Contains("JSExpression"))
                            {
                                o = JObject.Parse(text);
                                o.Add("Type", "Expression");
                            }
                            else
                            {
                                // Any other text, for example "Running", becomes {Type:"String",
                                // VBExpression:"Running", JSExpression:""}; a null value comes
                                // through Convert.ToString as an empty string.
                                o = new JObject();
                                o.Add("Type", "String");
                                o.Add("VBExpression", text);
                                o.Add("JSExpression", "");
                            }
                            // The typed object replaces the original value in the table entry.
                            kvp["Value"] = o;
                        });

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                });

                // Written only after all matching nodes in this file have been converted.
                WriteToJsonFile(ff, jsonObject);
            });
        }
    }

}
