/*
 * Turns a dictionary into a one-level JSON object. int values are written bare, string arrays
 * become arrays of quoted strings, and any other value is quoted through ToString. Quotes inside
 * keys or values are not escaped.
 */
using System.Collections.Generic;
using System.Text;

public class ParamsJson{ //键和值getParamJson(dictionary<string,object>)
	
	public static string getParamJson(Dictionary<string, object> dicParam){
		StringBuilder json = new StringBuilder (); //{"methodNames":["Java.loadChannelConfig"]}
		json.Append("{");
		foreach(string k in dicParam.Keys){ // string k : "my value" || 123456
			json.Append("\"" + k + "\":");
			// A null value throws here at GetType.
			if(dicParam[k].GetType() == typeof(int)){
				json.Append(dicParam[k]+",");
			} else if (dicParam [k].GetType () == typeof(string[])) {
				string[] value = dicParam [k] as string[];
				if (value.Length == 0) {
					json.Append ("[],");
				}
				for (int i = 0; i < value.Length; i++) {
					if (i == value.Length - 1) {
						// The array items are written as quoted strings.
						json.Append ((i == 0 ? "[" : "") + "\"" + value [i] + "\"],");
					} else if (i == 0) {
						json.Append ("[\"" + value [i] + "\",");
					} else {
						json.Append ("\"" + value [i] + "\",");
					}
				}
			} else {
				json.Append("\""+dicParam[k]+"\",");
			}
		}
		// Drops the trailing comma; with an empty dictionary it drops the "{" instead, giving just
		// "}".
		json.Remove (json.Length - 1, 1);
		json.Append("}");
		return json.ToString ();
	}
}
