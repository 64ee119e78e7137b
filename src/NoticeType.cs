/*
 * Names the PureMVC notifications sent through MainFacade.SendNotification and listed by panels in
 * noticeList, so that MediatorCreate forwards them to receiveNotice. Matching is on the whole
 * string value, and every value here is distinct, so a new entry needs a string no other entry
 * uses. As const fields, the values are copied into each place that uses them.
 */
using UnityEngine;

/*
 * PureMVC的Notification消息名称
 */
public class NoticeType  
{
    
    /// <summary>
    /// Lifecycle notices: GAME_OVER and GAME_OVER_LEVEL are separate strings, and a listener for
    /// one does not receive the other.
    /// </summary>
    public const string GAME_INIT = "game_init";
    public const string GAME_PAUSE = "game_pause";
    public const string GAME_START = "game_start";
    public const string GAME_OVER = "game_over";
    public const string GAME_OVER_LEVEL = "game_over_level";
    public const string PUMP_END = "pump_end";
    public const string BUY_STRENGTH = "buy_strength";
    public const string CHOOSE_PAYMENT = "choose_payment";
    public const string QUIT_GAME = "quit_game";
    public const string LOADING_GAME = "loading_game";
    public const string CONNECTION_BREAK = "connection_break";
    /// <summary>
    /// LinkCommunityScript sends this notice with false as its body when the application loses
    /// focus, so a receiver gets a bool body from that sender.
    /// </summary>
    public const string CONNECTION_PANEL = "connection_panel";
    public const string OUT_PANEL = "out_panel";
    public const string CHANGE_BTN = "change_btn";
    public const string CHOOSE_BUBBLE = "choose_bubble";
    public const string CHOOSE_LEVEL = "choose_level";
    /// <summary>
    /// The tujian notices from here to TUJIAN_CLICK share a prefix, but each is a separate whole
    /// name, so listening to one does not cover the others.
    /// </summary>
    public const string TUJIAN_PANEL = "tujian_panel"; //开启图鉴界面
    public const string TUJIAN_INFO = "tujian_info"; // 点击出现图鉴具体信息
    public const string RUBBISH_INFO = "rubbish_info"; // 点击出现垃圾具体信息
    public const string CREATE_CODE_PANEL = "create_code_panel"; // 出现创建码页面
    /// <summary>
    /// The value is spelled revice_panel while the name says REVIVE, so a listener that types a
    /// literal must use that spelling; using the constant avoids the mismatch.
    /// </summary>
    public const string REVIVE_PANEL = "revice_panel"; // 出现复活弹框
    public const string GET_STRENGTH = "get_strength"; //获取新的体力值
    public const string GET_CODE = "get_code"; //输入邀请码
    public const string INPUT_CODE = "input_code"; //点击确定输入邀请码
    public const string GET_FISH_PANEL = "get_fish_panel"; // 展示鱼页面
    public const string TUJIAN_SWIPE = "tujian_swipe"; // 切换tujian
    public const string CHANGE_LANGUAGE = "change_language"; // 切换语言
    public const string BREEDING = "breeding"; // 繁殖
    public const string STORE_PANEL = "store_panel"; // 打开对战商店
    public const string FISHESCODES_PANEL = "fishescodes_panel"; //进入鱼码商城页面
    public const string SIGN_IN_PANEL = "sign_in_panel"; //签到界面
    public const string PAYMENT_REWARD = "payment_reward"; //付费奖励
    public const string SHOP_PANEL = "shop_panel"; //购物界面
    public const string CHOOSE_TUJIAN = "choose_tujian"; // 选择图鉴界面开启
    public const string PROP_PANEL = "prop_panel"; // 显示道具界面
    public const string PROP_INFO = "prop_info"; // 点击展示道具详情
    public const string NOTICE_PANEL = "notice_panel"; // 跳转公告界面
    public const string MAIN_MAP = "main_map"; //跳转主地图界面
    public const string OPEN_REWARD_BOX = "open_reward_box"; //开启奖励箱
    public const string TURN_TABLE = "turn_table"; //转盘刷新
    public const string INPUT_NICKNAME_PANEL = "input_nickname_panel"; //输入昵称界面
    public const string SWEEP_OVER_PANEL = "sweep_over_panel"; //鱼群刷新基本包支持提示
    /// <summary>
    /// The sku and payment notices from GET_SKUS to PAYMENT_STATE are distinct strings, so fetching
    /// skus, setting button skus, paying and reporting payment state can each be handled by a
    /// different receiver.
    /// </summary>
    public const string GET_SKUS = "get_skus"; //获取充值sku数据
    public const string TO_PAY_SKU = "to_pay_sku"; //支付
    public const string SET_SKUS = "set_skus"; //设置购买按钮sku数据
    public const string TO_PAYMENT = "to_payment"; //支付函数
    public const string PAYMENT_STATE = "payment_state"; //支付状态
    public const string RETURN_BTN = "return_btn"; //按下返回按键时间
    public const string BUMP_CORAL = "bump_coral"; //碰撞珊瑚
    public const string REACH_FINISH = "reach_finish"; //到达终点
    public const string ENTER_MILESTONE = "enter_milestone"; //进入里程碑
    public const string RAINBOW_REWARD = "rainbow_reward"; //彩虹buff奖励
    public const string DISTANCE_ADD = "distance_add"; //增加距离
    public const string SCORE_ADD = "score_add"; //增加分数
    public const string GET_REWARD = "get_reward"; //获取奖励
    /// <summary>
    /// The constant BOSS_UP carries the value boss1_up, and receivers match on that value.
    /// </summary>
    public const string BOSS_UP = "boss1_up"; //生成boss1
    public const string STAR_MISS = "star_miss"; //溜掉小星星
    public const string BOSS_ALLCOMBO = "boss_allcombo"; //boss满combo
    public const string SPEED_LOW = "speed_low"; //减速
    public const string USE_SKILL = "use_skill"; //使用技能
    public const string SKILL_RESTORE = "skill_restore"; //恢复技能可用
    public const string CLEAR_MISS = "clear_miss"; //清除场上miss的star
    public const string COMPLETE_LEVEL = "complete_level"; //完成本关所有截杀任务
    public const string REFRESH_REWARDBOX = "refresh_rewardbox"; //刷新奖励宝箱
    public const string GAME_REPLAY = "game_replay"; // 游戏里重玩
    public const string BACK_MAIN = "back_main"; //回主页
    public const string RANK_LIST = "rank_list"; // 展示排行榜数据
    public const string ITEM_STAGE_CHANGE = "item_stage_change"; // 道具状态切换
    public const string BOSS_COMING = "boss_coming"; //Boss到来
    public const string BOSS_LEAVE = "boss_leave"; //Boss离开
    public const string INTO_WATER = "into_water"; //进入水中
    public const string OUT_HEAD = "out_head"; //探出水头
    public const string FISHS_PARTICLE = "fishs_particle";//鱼群游动特效
    public const string CONSUME = "consume"; //消耗体力
    public const string RESET_BUY_BUTTON = "reset_buy_button"; //重设购买金额限制次数
    public const string NEW_PLAYER_STEP = "new_player_step"; // 设置playerprefs值
    public const string COUNT_DOWN = "count_down"; //倒计时
    public const string USE_STRENGTH = "use_strength"; //通知使用体力
    public const string SHOW_STRENGTH = "show_strength"; //显示刷新体力内容
    public const string TO_REVIVE = "to_revive"; //进入复活
    public const string REVIVE_BUY = "revive_buy"; //充值购买体力面板
    public const string UNLOCK_LEVELBTN = "unlock_levelbtn"; //解锁关卡按钮
    public const string GET_FISH_BY_CODE = "get_fish_by_code";// 获取鱼编码
    public const string REFRESH_TUJIAN = "refresh_tujian";// 刷新图鉴界面
    public const string SKIP_OPENBOX = "skip_openbox"; // 跳过开箱子动画
    public const string TUJIAN_LOADED = "tujian_loaded"; //加载图鉴UI界面
    public const string TUJIAN_CLICK = "tujian_click"; //图鉴图标首次点击
    public const string REG_SUCCESS = "reg_success"; // 注册成功
    public const string LOGIN_SUCCESS = "login_success"; // 登录成功
    public const string VALBEVO_LOGIN = "valbevo_login"; // 登录
    public const string EAT_SHELL = "eat_shell"; // 发现贝壳界面
    public const string CHOOSE_FISH = "choose_fish"; //选择了鱼
    public const string CHOOSE_RUBBISH = "choose_rubbish"; //选择了垃圾
	public const string CHOOSE_PROP = "choose_prop"; // 选择了道具
    public const string BREED_COMP = "breed_comp"; //繁殖完成
    public const string COMMUNITY_SDK = "community_sdk"; //社区sdk打开
    public const string OPEN_BOX_CONSUME = "open_box_consume";
    public const string PASSLEVEL_EVA = "passlevel_eva";
    public const string START_EXECUTE_EVA = "start_execute_eva";
    public const string SHOW_REWARD_SHELL = "show_reward_shell";
}
