/*
 * Collects the names of remote calls as string constants, grouped by back end. There are short
 * names such as get_user_info and game_over, paths under fishes/, userDatas/, fishesManage/ and
 * gameLevels/, single-word names for the payment gateway, and one notice name. Each path is
 * relative and gets its query from the caller, so changing a value here changes which server page
 * every caller of that constant reaches. Only PAYMENT_CALLBACK is static instead of const.
 */
using UnityEngine;

public class RemoteType {
	/// <summary>
	/// Paths are appended to JAVA_URL by sendByJava. The constants from VALBEVO_INIT onwards look
	/// like operation names for the payment gateway instead.
	/// </summary>
	public const string VERSION_CHECK	 				= 	"version/query.html";				///  PC 
	/// <summary>
	/// No folder or .html suffix; passed to sendByJava it makes JAVA_URL + "RefreshBlackMarket".
	/// </summary>
	public const string TEST	 						= 	"RefreshBlackMarket";
	
	public const string GET_USER_INFO	 				= 	"get_user_info";					/// / 获取玩家昵称和头像 (json)
	/// <summary>
	/// Empty, so passed to sendByJava it requests JAVA_URL itself plus any query.
	/// </summary>
	public const string GET_RANKLIST	 				= 	"";									/// / 获取玩家排名 (json)
	public const string GET_ACCESS_TOKEN 				= 	"get_access_token";					/// \ 获取玩家access_token
	public const string GAME_OVER		 				= 	"game_over";						/// \ 游戏结束
	public const string GET_USER_FRIENDS 				= 	"get_user_friends";					/// \ 获取玩家好友信息和游戏信息
	public const string SUBMIT_RECORD    				= 	"submit_record";					/// \ 游戏结束后分享
	public const string GET_TOP_RECORD	 				= 	"get_top_record";					/// \ 排行榜
	
	public const string REMOVE_STRENGTH_LIMIT			= 	"remove_strength_limit";			/// 体力上限
	
	//原平台
	public const string GET_FISHES						=	"fishes/getFish.html";				///  获取鱼列表
	/// <summary>
	/// Shares its name with PriceList.CREATE_CODE, which is an int; the class prefix decides which
	/// one a use means.
	/// </summary>
	public const string CREATE_CODE	                    = 	"fishes/createCode.html";			///  生成激活码
	
	//java 网站
	public const string COMIT_SCORES					=	"userDatas/comitScores.html";		///  提交分数
	public const string GET_RANK						=   "userDatas/getRank.html";			///  获取排名
	public const string CREATE_USER						=   "userDatas/create.html"; 			///  创建用户
	public const string LOGIN_USER						=   "userDatas/login.html"; 			///  用户登录
	public const string UPDATE_NICK						=	"userDatas/updateNick.html"; 		///  更新昵称头像
	public const string CHECK_LEVEL						=	"userDatas/checkLevel.html"; 		///  检测level
	public const string FORMAL_USER						=	"userDatas/formal.html"; 			///  玩家进入正式服务器
	public const string LOGIN_BY_ID						=	"userDatas/loginById.html"; 		///  通过uid登录
	public const string USE_DIAMOND						=	"userDatas/updateDiamonds.html";	///  hammer
	public const string GET_FISH		    			=	"userDatas/getFish.html";			///  获取玩家鱼
	public const string UPDATE_STRENGTH					=	"userDatas/updateStrength.html";	///  体力更新
	public const string UNLOCK_LEVEL	    			=	"userDatas/unLockLevel.html";		///  解锁levle
	public const string UPDATE_LEVEL		    		=	"userDatas/updateCurrentLevel.html";///  LEVEL更新
	public const string FISHES_CODE						=	"fishes/surplus_fishes_code.html";	///  剩余激活码
	public const string SET_DAILY_REWARD				=	"userDatas/setDailyReward.html";	///  设置签到类型
	public const string GET_DAILY_REWARD				=	"userDatas/getDailyReward.html";	///  获取可领类型
	public const string FILL_SIGN						=	"userDatas/fillSign.html";			///  补签
	public const string GET_ALL_SIGN_REWARD				=	"userDatas/getAllSignReward.html";	///  领取所有的奖励
	public const string RETRIEVE_USERITEM				=	"userDatas/retrieveUserItem.html";	///  道具使用
	public const string TO_REVIVE						=	"userDatas/toRevive.html";			///  复活
	public const string USE_SKILL_SHANDIAN				=	"userDatas/useSkill_shandian.html";	///  闪电技能使用
	public const string PAYMENT_DIAMONS					=	"userDatas/payment.html";			///  充值钻石1
	public const string CHECK_STRENGTH					=	"userDatas/checkStrength.html";		///  检查体力
	public const string SET_REWARDBOX					= 	"userDatas/setRewardBox.html";		///  挑战宝箱次数设置(设置倒计时)
	public const string GET_REWARDBOX					=	"userDatas/getRewardBox.html";		///  获取挑战宝箱次数
	
	public const string TO_BREED						=	"fishesManage/toBreed.html";		///  玩家繁殖
	public const string QUERY_BREED						=	"fishesManage/queryBreed.html";		///  查询繁殖
	public const string GET_BREED						=	"fishesManage/getBreed.html";		///  获取繁殖好的鱼
	/// <summary>
	/// QUERY_FISHES is a userDatas/ page although it sits with the fishesManage/ entries. GET_FISH
	/// differs from GET_FISHES, which is under fishes/.
	/// </summary>
	public const string QUERY_FISHES					=	"userDatas/queryFishes.html";		///  查询所有鱼列表
	
	public const string GET_LEVELS						=	"gameLevels/queryLevels.html";		///  关卡记录
	public const string COMIT_LEVELS					=	"gameLevels/comitLevels.html";		///  提交关卡记录
	
	public const string GET_GIFT_BAG					=   "userDatas/getGiftBag.html";		///  各礼包的类型和剩余数量
	public const string BUY_GIFT_BAG					=   "userDatas/buyGiftBag.html";		///  完成礼包的购买
	public const string GET_ACTIVITY_REWARD				=   "userDatas/getActivityReward.html";	///  海盗船活动
	
	/// <summary>
	/// Only these five, up to VALBEVO_PAY, lack a path; PAYMENT_SYNORDER and the names after it
	/// return to userDatas/ pages, except GET_NOTICE_PY.
	/// </summary>
	public const string VALBEVO_INIT   					=   "init";
	public const string VALBEVO_REG   					=   "reg";
	public const string VALBEVO_LOGIN   					=   "login";
	public const string VALBEVO_CHECKONLINE   			=   "online";
	public const string VALBEVO_PAY   					=   "pay";
	
	public const string PAYMENT_SYNORDER				=	"userDatas/synOrder.html";			///  充值同步(品钱包)
	/// <summary>
	/// Being static, not const, this can be reassigned at run time, and it cannot be used where a
	/// constant is required, such as a switch case label.
	/// </summary>
	public static string PAYMENT_CALLBACK				=	"userDatas/paymentCallBack.html";	///  充值回调

	public const string GET_DIAMOND_WARE				=   "userDatas/getDiamondWare.html";	///  钻石仓库信息

	//大转盘
	public const string SET_TURN_TABLE					= 	"userDatas/setTurnTable.html";				///  设置大转盘状态

	/// <summary>
	/// Another bare name with no folder or suffix.
	/// </summary>
	public const string GET_NOTICE_PY					=   "getNotice";
}
