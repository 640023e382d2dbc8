/*
 * Supplies Chinese text for every string property the base Language class declares, plus Chinese
 * versions of the TooBad and Victory textures. Logo is not overridden, so the base class's English
 * logo still loads for this language. GetWord reflects on the runtime type, so GetWord("pause") on
 * an instance of this class returns the override here rather than the English word.
 */
using UnityEngine;

public class LanguageChinese : Language {
	/// <summary>
	/// Loads the asset named TooBadChinese; if no such asset exists, the property returns null,
	/// because nothing here falls back to the English texture.
	/// </summary>
	override public Texture TooBad {
		get { 
			return (Texture)(Resources.Load("TooBadChinese", typeof(Texture)));
		}
	}
	override public Texture Victory {
		get { 
			return (Texture)(Resources.Load("VictoryChinese", typeof(Texture)));
		}
	}
	override public string story { get { return "玩"; } }
	override public string loading { get { return "加载..."; } }
	override public string purchase  { get { return "购买"; } }
	override public string purchased { get { return "购买"; } }
	override public string thanks { get { return "谢谢!"; } }
	override public string nowifi { get { return "没有关联"; } }
	/// <summary>
	/// Kept in English, like the base class's own value, so this property reads the same in both
	/// languages.
	/// </summary>
	override public string language { get { return "Chinese"; } }
	override public string pause { get { return "停顿" ; } }
	override public string enter { get { return "进入"; } }
	override public string back { get { return "回报"; } }
	override public string bonus { get { return "奖金"; } }
	override public string gallery { get  { return "画廊"; } }
	override public string select { get { return "选择"; } }
	override public string move { get  { return "移动块"; } }
	override public string resume { get  {  return "简历";  } }
	override public string exit { get  { return "出口"; } }
	override public string lobbyexit { get { return "退出游说"; } }
	override public string locked { get { return "锁定"; } }
	override public string one {  get { return "一个"; } }
	override public string two { get { return "两"; } }
	override public string three {  get { return "三"; } } 
	/// <summary>
	/// The world and level keys mirror the base class one for one, so every name GetWord resolves
	/// in English also resolves here in Chinese.
	/// </summary>
	override public string worldone {
		get { 
			return "智慧伍兹";
		}
	}
	override public string worldtwo {
		get { 
			return "泰坦神殿";
		}
	}
	override public string worldthree {
		get { 
			return "香草谷";
		}
	}
	override public string level10 {
		get { 
			return "森林入口";
		}
	}
	override public string level11 {
		get { 
			return "白橡木树";
		}
	}
	override public string level12 {
		get { 
			return "月光森林";
		}
	}
	override public string level13 {
		get { 
			return "令人不安的树木";
		}
	}
	override public string level14 {
		get { 
			return "黑塔";
		}
	}
	override public string level15 {
		get { 
			return "酸雨";
		}
	}
	override public string level16 {
		get { 
			return "失落的湖";
		}
	}
	override public string level17 {
		get { 
			return "阴影森林";
		}
	}
	override public string level18 {
		get { 
			return "攀登";
		}
	}
	override public string level19 {
		get { 
			return "黑根";
		}
	}
	override public string level20 {
		get { 
			return "宙斯神庙";
		}
	}
	override public string level21 {
		get { 
			return "暗圆顶";
		}
	}
	override public string level22 {
		get { 
			return "氦寺";
		}
	}
	override public string level23 {
		get { 
			return "堕落丰泽";
		}
	}
	override public string level24 {
		get { 
			return "电源先贤祠";
		}
	}
	override public string level25 {
		get { 
			return "光遗址";
		}
	}
	override public string level26 {
		get { 
			return "寺塔";
		}
	}
	override public string level27 {
		get { 
			return "隐蔽的洞穴";
		}
	}
	override public string level28 {
		get { 
			return "礼拜堂洪水";
		}
	}
	override public string level29 {
		get { 
			return "大通阴影";
		}
	}
}
