/*
 * String helpers for NGUI labels: fill a label's {0}-style placeholders, wrap a value in a color
 * tag, and write a fraction as a percent.
 */
using UnityEngine;

public static class LabelTool 
{
	//静态的UILabel替换文本的规则
	public static string m_SeparateStr = "\\X";
	
	static string ReplaceLabelStrWithData(string kOriginStr, string[] kValue)
	{
		Debug.Log("执行占位符替换");
		// Only one to three values are supported. Any other count, including an empty array, logs
		// two errors and returns null, and ReplaceLblStr then writes that null into the label.
		switch (kValue.Length)
		{
			case 1:
			return string.Format(kOriginStr, kValue[0]);
				
			case 2:
			return string.Format(kOriginStr, kValue[0], kValue[1]);
				
			case 3:
			return string.Format(kOriginStr, kValue[0], kValue[1], kValue[2]);
				
			default:
				Debug.LogError("该文本内容是 : " + kOriginStr);
				Debug.LogError("该文本替换的格式不正确或者该方法需要进行扩充");
				break;
		}
		
		return null;
	}
	
	//进行文本中的存在的占位符替换
	public static void ReplaceLblStr(UILabel kLbl, string[] kValue)
	{
		kLbl.text = ReplaceLabelStrWithData(kLbl.text, kValue);
	}
	/// <summary>
    /// 将数据染成指定颜色
    /// </summary>
    /// <param name="kSource"></param>数据
    /// <param name="r"></param>红
    /// <param name="g"></param>绿
    /// <param name="b"></param>蓝
	public static string BrushColor<T>(T kSource, int r, int g, int b)
	{
		string str_rst = string.Empty;
		// Each channel is written as two lowercase hex digits, so r=255, g=128, b=0 gives
		// "[ff8000]text[-]".
		str_rst = "[" + r.ToString("x2")+ g.ToString("x2") + b.ToString("x2") + "]";//指定文本颜色
		str_rst = str_rst + kSource.ToString() + "[-]";//将字符串指定为该颜色
		return str_rst;
	}
	
	// 将float 转化为百分比格式
    public static string ChangeFormat_FloatToPercent(float kValue)
    {
        // For example, 0.5 becomes "50%"; no rounding is applied.
        return kValue * 100 + "%";
    }
}
