/*
 * Builds one lofted solid from named parameters and registers the builder under the shape name
 * "Z_EQ_0". The callback turns the values in d into two four-corner profiles at different y
 * positions, lofts a solid between them and deletes the profiles. It then rotates the solid by
 * theta and moves it to (x, y, z). Finally it copies every entry of s and d onto the solid as
 * XData and colors it from s["color"].
 */
using System;
using System.Collections.Generic;
using Mrx.Plugin;
using System.Web.UI.WebControls;
using System.Drawing;
using MainFormWithIterface;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_Z_EQ_0
{
    public class DrawMethod_Z_EQ_0 : IDrawMethod
    {
        /// <summary>
        /// The returned tuple pairs the names this builder answers to with the callback; s holds
        /// text parameters and d holds numeric ones.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (new string[] { "Z_EQ_0" }, (s, d, tempids) =>
            {
                // Each key read from d or s must be present, or the dictionary indexer throws
                // KeyNotFoundException.
                double EQH1 = d["EQH1"];
                double EQH2 = d["EQH2"];
                double EQH3 = d["EQH3"];
                double BQL = d["BQL"];
                double EQL = d["EQL"];
                double EQW1 = d["EQW1"];
                double EQW2 = d["EQW2"];
                // 角度转弧度
                double phi1 = d["P"] * Math.PI / 180;
                // 宽度
                double W = d["W"];
                // 搭接
                double DJ = 4;
                // a转弧度
                double a = d["a"] * Math.PI / 180;

                //上底=EQL*Math.Sin(a)-BQL，斜边=EQW2/Math.Sin(a）
                double L = EQW1 / Math.Sin(a);
                // a2 is the profile width along x; with a = 90° it equals EQW2, and it grows
                // without bound as a nears 0.
                double a2 = EQW2 / Math.Sin(a);
                // b is the y gap between the two profiles, e.g. EQL = 10, BQL = 3 and a = 90° give
                // b = 7.
                double b = EQL * Math.Sin(a) - BQL;

                //要锁死侧面两个点的位置
                // 底面上两点（未加EQH3）
                double _EqL = EQL * Math.Sin(a);

                double k = W / Math.Sin(a);
                // 最底面圆
                double y = L + BQL * Math.Tan(Math.PI / 2 - a);
                // 中间圆
                double r = L + _EqL * Math.Tan(Math.PI / 2 - a);
                // 整体高度
                double h = EQH1 + EQH2;
                // 最上面圆略微考虑搭接
                double z = k + BQL * Math.Tan(Math.PI / 2 - a) + DJ;
                // 最下面圆考虑搭接
                double j = k + _EqL * Math.Tan(Math.PI / 2 - a) + DJ;
                // 上面两点的角度
                double phi1_1 = phi1;
                // 下面两点的角度
                double phi1_2 = phi1;
                //X，Y,Z
                double X = d["x"];
                double Y = d["y"];
                double Z = d["z"];
                //北方角度
                double theta = d["北偏角"] + a - Math.PI / 2;

                // 下底面顺序是逆序
                Point[] ps1 = new Point[4] {
                new Point(-y,-BQL,EQH3/Math.Cos(phi1_1)-(y-z+DJ)*Math.Tan(phi1_1)),
                new Point(-y,-BQL,(EQH3-h)/Math.Cos(phi1_1)-(y-z+DJ)*Math.Tan(phi1_1)),
                new Point(-y+a2,-BQL,(EQH3-h)/Math.Cos(phi1_1)-(y-z+DJ-a2)*Math.Tan(phi1_1)),
                new Point(-y+a2,-BQL,EQH3/Math.Cos(phi1_1)-(y-z+DJ-a2)*Math.Tan(phi1_1)),
                };
                // Each corner's z is divided by cos(phi) and shifted by its x offset times
                // tan(phi); with P = 0 these corners lie between z = EQH3 and EQH3 - EQH1.
                Point[] ps2 = new Point[4] {
                new Point(-r,-BQL-b,EQH3/Math.Cos(phi1_2)-(r-j+DJ)*Math.Tan(phi1_2)),
                new Point(-r,-BQL-b,(EQH3-EQH1)/Math.Cos(phi1_2)-(r-j+DJ)*Math.Tan(phi1_2)),
                new Point(-r+a2,-BQL-b,(EQH3-EQH1)/Math.Cos(phi1_2)-(r-j+DJ-a2)*Math.Tan(phi1_2)),
                new Point(-r+a2,-BQL-b,EQH3/Math.Cos(phi1_2)-(r-j+DJ-a2)*Math.Tan(phi1_2)),
                };

                // The ref to element 0 hands over the whole array of four corners.
                ulong plcId1 = CCreateObject.CreatePline(ref ps1[0], 4, Closed: true);
                ulong plcId2 = CCreateObject.CreatePline(ref ps2[0], 4, Closed: true);
                ulong[] plcIds = new ulong[2] { plcId1, plcId2 };
                // The loft runs from the ps1 profile to the ps2 profile.
                ulong loft_gjd = CCreateObject.LoftSolid(ref plcIds[0], 2);

                // Once the solid exists, the profiles are deleted so only the solid remains.
                CCreateObject.ObjectDelete(plcId1);
                CCreateObject.ObjectDelete(plcId2);

                CCreateObject.ObjectTransform_Z(loft_gjd, theta);
                CCreateObject.ObjectMove(loft_gjd, new Point(0, 0, 0), new Point(X, Y, Z));

                //XData
                foreach (KeyValuePair<string, string> item in s)
                {
                    Tools.AddXData(loft_gjd, item.Key, item.Value);
                }
                //XData
                foreach (KeyValuePair<string, double> item in d)
                {
                    // The numbers are stored as text using the current culture's format.
                    Tools.AddXData(loft_gjd, item.Key, item.Value.ToString());
                }

                // The color can be an HTML name or a #RRGGBB value; text that cannot be parsed
                // throws.
                var c = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(loft_gjd, c.R, c.G, c.B);
            });

        }
    }
}
