using System.Collections.Generic;
using System.Text;

/// <summary>
/// Hand-built JSON. Only int, string[] and other values (quoted via ToString) are handled.
/// </summary>
public class ParamsJson{ //键和值getParamJson(dictionary<string,object>)
	
	public static string getParamJson(Dictionary<string, object> dicParam){
		StringBuilder _temp = new StringBuilder (); //{"methodNames":["Java.loadChannelConfig"]}
		_temp.Append("{");
		foreach(string k in dicParam.Keys){ // string k : "my value" || 123456
			_temp.Append("\"" + k + "\":");
			if(dicParam[k].GetType() == typeof(int)){
				_temp.Append(dicParam[k]+",");
			} else if (dicParam [k].GetType () == typeof(string[])) {
				string[] value = dicParam [k] as string[];
				if (value.Length == 0) {
					_temp.Append ("[],");
				}
				for (int i = 0; i < value.Length; i++) {
					if (i == value.Length - 1) {
						// The array items are written as quoted strings.
						_temp.Append ((i == 0 ? "[" : "") + "\"" + value [i] + "\"],");
					} else if (i == 0) {
						_temp.Append ("[\"" + value [i] + "\",");
					} else {
						_temp.Append ("\"" + value [i] + "\",");
					}
				}
			} else {
				_temp.Append("\""+dicParam[k]+"\",");
			}
		}
		// Removes the trailing comma. With an empty dictionary it removes the "{" instead, giving
		// "}".
		_temp.Remove (_temp.Length - 1, 1);
		_temp.Append("}");
		return _temp.ToString ();
	}
}
