using UnityEngine;

/*
 * FishX游戏名称常量
 */
public class SymbolNameConstans  
{
    /// <summary>
    /// 特效 风暴
    /// </summary>
    public const string F_F1 = "f_f1";

    /// <summary>
    /// 道具 闪电
    /// </summary>
    public const string I_I1 = "i_i1";
    /// <summary>
    /// 道具 时间
    /// </summary>
    public const string I_I3 = "i_i3";
    /// <summary>
    /// 道具 变异
    /// </summary>
    public const string I_I4 = "i_i4";
    /// <summary>
    /// 道具 追踪
    /// </summary>
    public const string I_I5 = "i_i5";
    /// <summary>
    /// 道具 狂暴
    /// </summary>
    public const string I_I6 = "i_i6";
    /// <summary>
    /// 道具 神灯
    /// </summary>
    public const string I_I7 = "i_i7";
    /// <summary>
    /// 道具 护盾
    /// </summary>
    public const string I_I10 = "i_i10";

    /// <summary>
    /// 图鉴道具的小UI组件
    /// </summary>
    public const string I_I50 = "i_i50";

    /// <summary>
    /// 主角 小海兔精灵 没有本体！！动画 
    /// </summary>
    public const string K_K1 = "k_k1";
    /// <summary>
    /// 主角 大海兔精灵
    /// </summary>
    public const string K_K2 = "k_k2";

    /// <summary>
    /// 小鱼
    /// </summary>
    public const string R_R1 = "r_r1";
    /// <summary>
    /// 海龟
    /// </summary>
    public const string R_R2 = "r_r2";
    /// <summary>
    /// 黄金鱼
    /// </summary>
    public const string R_R3 = "r_r3";
    /// <summary>
    /// 巨型鱼
    /// </summary>
    public const string R_R4 = "r_r4";
    /// <summary>
    /// 彩虹虾
    /// </summary>
    public const string R_R5 = "r_r5";

    /// <summary>
    /// 字体前缀
    /// </summary>
    public const string FONT = "n_";

    /// <summary>
    /// 采集时星星 大小 数字
    /// </summary>
    public const string BGSTAR = "g_star";

    /// <summary>
    /// 小海星
    /// </summary>
    public const string NEWPLAYER_STAR = "g_newplay_lizi";

    /// <summary>
    /// 小海星播放 被鱼碰到
    /// </summary>
    public const string FISH_HIT = "_hit";

    /// <summary>
    /// 小海星播放 被拖走
    /// </summary>
    public const string FISH_TRAPPED = "_trapped";

    /// <summary>
    /// 小海星播放 正常
    /// </summary>
    public const string FISH_NORMAL = "_common";

    /// <summary>
    /// 小海星播放 眨眼
    /// </summary>
    public const string FISH_WINK = "_wink";
    
    /// <summary>
    /// 金王冠
    /// </summary>
    public const string CROWN_GLOD = "u_crown_gold";

    /// <summary>
    /// 银王冠
    /// </summary>
    public const string CROWN_SILVER = "u_crown_silver";

    /// <summary>
    /// 铜王冠
    /// </summary>
    public const string CROWN_COPPER = "u_crown_copper";


    /// <summary>
    /// 未完成关卡
    /// </summary>
    public const string UNLOCK_LEVEL = "UI_bigmap_dian_y";

    /// <summary>
    /// Sprite names below must match atlas entries exactly. A mismatched name leaves the sprite
    /// without an image.
    /// </summary>
    public const string UNLOCK_LEVEL2 = "UI_bigmap_dian_g";
    /// <summary>
    /// 已完成关卡
    /// </summary>
    public const string CURRENT_LEVEL = "UI_bigmap_dian_r";
    public const string CURRENT_LEVEL_TUJIAN = "UI_bigmap_dian_r2";

    /// <summary>
    /// 未解锁关卡
    /// </summary>

    public const string LOCK_LEVEL = "UI_bigmap_dian_h1";
    public const string LOCK_LEVEL_TUJIAN = "UI_bigmap_dian_h2";

    /// <summary>
    /// 图鉴数量相关
    /// </summary>
    public const string NUM_SPRITE_0 = "u_tujian_geshu_0";
    public const string NUM_SPRITE_N = "u_tujian_geshu_n";

    #region 图鉴未获得，未选中创建码属性

    /// <summary>
    /// 属性字（文字部分）
    /// </summary>
    public const string TUJIAN_SHUXING_HONG = "u_tujian_shuxing_hong"; //未选中状态条件未满足  
    public const string TUJIAN_SHUXING_LV = "u_tujian_shuxing_lv"; //未选中状态条件满足
    public const string TUJIAN_SHUXING_NO = "u_tujian_shuxing_no"; //选中状态

    /// <summary>
    /// 属性背景
    /// </summary>
    public const string ATTR_CL = "u_jineng_bd_cl"; //色，类别，吃鱼是什么样，如果不吃多个鱼，类别为“吃”
    public const string ATTR_HX = "u_jineng_bd_hx"; //寿命
    public const string ATTR_KEY = "u_jineng_bd_key"; //需要数量
    public const string ATTR_SD = "u_jineng_bd_sd"; //速度
    public const string ATTR_SY = "u_jineng_bd_sy"; //食欲
    public const string ATTR_TL = "u_jineng_bd_tl"; //体力
    public const string ATTR_WJ = "u_jineng_bd_wj"; //外界
    public const string ATTR_YD = "u_jineng_bd_yd"; //移动
    public const string ATTR_ZS = "u_jineng_bd_zs"; //招式

    #endregion

    /// <summary>
    /// 得分界面
    /// </summary>
    //评级
    public const string STAR_SHOW = "u_game_pingji_star";

    /// <summary>
    /// 签到界面
    /// </summary>
    //合成大奖
    public const string BEST_SIGN_GRAY = "u_qiandao_best_hui";
    public const string BEST_SIGN_RED = "u_qiandao_best_hong";
    public const string BEST_SIGN_GREEN = "u_qiandao_best_lv";
    //进步奖
    public const string NORMAL_SIGN_GRAY = "u_qiandao_jinbian_hui";
    public const string NORMAL_SIGN_RED = "u_qiandao_jinbian_hong";
    public const string NORMAL_SIGN_GREEN = "u_qiandao_jinbian_lv";
    //完成度
    public const string SIGN_COMPLETE = "u_game_pingji_star";
    /// <summary>
    /// SIGN_COMPLETE has the same value as STAR_SHOW, so both show the same sprite.
    /// </summary>
    public const string SIGN_UNCOMPLETE = "u_game_pingji_nostar";
    //领取
    public const string ALL_SIGN_GRAY = "u_btnMain_disabled";
    public const string ALL_SIGN_GREEN = "u_btnMainGreen_default";
    public const string SIGN_GREEN = "u_btnGreen_default";
    public const string SIGN_RED = "u_btnJn_default";
    public const string SIGN_GRAY = "u_btnRound_disabled";

    /// <summary>
    /// 体力条件数组数据
    /// </summary>
    public static readonly Vector3 F1_STYLE = new Vector3(-50, 50f, 0);
    /// <summary>
    /// These are static readonly rather than const because Vector3 cannot be a compile-time
    /// constant.
    /// </summary>
    public static readonly Vector3 F1_FACE = new Vector3(-20f, 10f, -1f);

    public static readonly Vector3 I1_STYLE = new Vector3(-60, 45f, 0);
    public static readonly Vector3 I1_FACE = new Vector3(0f, 0f, -1f);

    public static readonly Vector3 K1_FACE = new Vector3(-10f, 15f, 0f);

    public static readonly Vector3 K2_FACE = new Vector3(0f, -20f, 0f);

    /// <summary>
    /// Readonly here only fixes the array reference. Writing an element changes it for every user
    /// of the array.
    /// </summary>
    public static readonly string[] R_FACE_MF = new string[] {"r_m", "r_f"};

    public static readonly string[] G_WIND = new string[] {"g_wind_1", "g_wind_2", "g_wind_3"};

    public static readonly string[] STAR_WINK = new string[] {"_common1", "_common2", "_common3" };

    //道具数组
    public static readonly string[] propStyles = {"u_daoju_jiyin_bianyi", "u_daoju_jiyin_god", "u_daoju_jiyin_save", "u_daoju_jiyin_time"};
    //资金类图片
    public static readonly string[] otherProps = { "i_i50_c1" }; //两种图片，已拥有，未拥有
    //充值箱图片
    public static readonly string[] wareBoxs = {"u_chongzhi_box1", "u_chongzhi_box2", "u_chongzhi_box3", "u_chongzhi_box4", "u_chongzhi_box5" };
    //首充1000守护奖励
    public const string shandianqiu = "shandianqiu";
    //充值获得钻石数量
    public const string diamonds = "diamonds";
    //growing API类字符串
    public const string tickets = "tickets";
    //热点关卡组图片
    public const string foregroundYellow = "u_gamebur_tiao_y";
    public const string foregroundGreen = "u_gamebur_tiao_g";
    public const string comp_tujian = "u_youshang_newtujian";
    /// <summary>
    /// Same value as otherProps[0].
    /// </summary>
    public const string comp_bag = "i_i50_c1";
    public const string turn_table = "tb";

    /// <summary>
    /// 获得鱼的状态表示
    /// </summary>
    public const string GOLD_PHOTO = "u_tujian_book_goldphoto"; //钻石闪闪的
    public const string GROUP_GOLD = "u_tujian_perfect"; //对应文件名
    public const string GROUP_NO = "u_tujian_noperfect";
    public const string GROUP_ALLGET = "u_tujian_allget";
}
