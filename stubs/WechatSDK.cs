// Stand-in for the WeChat share SDK: no share leaves this machine; it reports the share as sent.
using System;

public static class WechatSDK {
	public static void Share(bool timeline){
		Console.WriteLine(timeline ? "wechat: shared to timeline" : "wechat: shared to a friend");
	}
}
