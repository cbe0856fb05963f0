using UnityEngine;

/// <summary>
/// Central tuning table. Every value is a public static field, so it belongs to the class rather
/// than to any instance of this component. Adding the component to a scene changes nothing, and
/// Unity's Inspector does not serialize these fields. Values can only be changed in code. Any
/// assignment at run time is seen at once by every reader and lasts until the script domain
/// reloads. The array fields are shared references, so changing one element changes it for every
/// caller. Assigning a new array to a field does not update a reference a caller copied earlier.
/// Money limits use long because maxMoney (99,999,999,999,999) is far above int.MaxValue
/// (2,147,483,647). Gem limits use int, and maxGem (2,000,000,000) sits just under int.MaxValue.
/// Adding about 147 million gems past maxGem in int arithmetic would overflow, so clamping must
/// happen before the sum can wrap.
/// </summary>
public class GameDefine : MonoBehaviour
{

		/// <summary>
  /// 初始金钱.
  /// </summary>
	public static long startMoney = 150000;

		/// <summary>
  /// 金钱上限.
  /// </summary>
	public static long maxMoney = 99999999999999;

		/// <summary>
  /// 初始钻石.
  /// </summary>
	public static int startGem = 100;

		/// <summary>
  /// 钻石上限.
  /// </summary>
	public static int maxGem = 2000000000; //(20亿)

		/// <summary>
  /// 初始游戏时间.
  /// </summary>
		public static int[] worldStartTime = new int[]{ 2030,1,1,1,1 };

		/// <summary>
  /// 一月世界时间流逝速度.减小此数值，游戏时间加速.
  /// </summary>
	public static float perWorldTime = 1;

		/// <summary>
  /// 一季度世界时间存档一次.减小此数值，游戏存档速度加速.
  /// </summary>
	public static float perAutoSaveTime = 10f;

		/// <summary>
  /// 每个NPC加经验的时间.
  /// </summary>
	public static float perNpcExpAddTime = 10f;

		/// <summary>
  /// 每隔几个月Npc自动学习.
  /// </summary>
	public static float perAutoStudyTime = 3f;

		/// <summary>
  /// 以此金钱为x=1,加载GameDefineTest.MoneyScale
  /// GameDefineTest.MoneyScale 随x有缩放
  /// loading函数：GameDefineTest.Text_Scale_Init()
  /// </summary>
	public static int StartGemExchangeMoney = 10000;

		/// <summary>
  /// 开局以当前资金数为x=1
  /// 游戏时间增加3个月后，更新x.
  /// </summary>
		public static float[] MoneyScale = new float[]{ 1f,2f,4f,6f,7f,8f,9f,10f,10.1f,10.2f,10.3f,10.4f,10.5f,10.6f,10.7f,10.8f,10.9f,11f,11.1f,11.2f };

		/// <summary>
  /// 开局轮换个数.
  /// </summary>
	public static int startRobotNum = 3;

		/// <summary>
  /// 切换场景的时间.
  /// </summary>
	public static float ChangeSceneTime = 1.5f;

		/// <summary>
  /// 开始切换场景的时间.
  /// </summary>
	public static float ChangeSceneTime2 = 0.5f;

		/// <summary>
  /// 最大弹窗数.
  /// </summary>
	public static int MaxGuideTipNum = 15;

		/// <summary>
		/// 解锁研究所需要的BOT数（LogicLab中分发）
		/// </summary>
		public static int UnlockWorldNeedBotNum = 8;
		
		/// <summary>
  /// 最大产生机器人数.
  /// </summary>
	public static int MaxProduceRobotCount = 300;

		/// <summary>
  /// 以kW.h为单位计
  /// </summary>
	public static int RepairAllPerCost = 1;

		/// <summary>
  /// 生产一个NPC需要的时间.X分钟
  /// </summary>
	public static float ProduceNpcTime = 1440;

		/// <summary>
  /// 一次修复将需要X分钟.
  /// </summary>
	public static float RepairNpcTime = 4f;

		/// <summary>
  /// 升级meinu页面随机进行时间出现概率，单位：秒.
  /// </summary>
	public static float UpgradeWorkTime = 10;

		/// <summary>
  /// 生产一个NPC需要的钱.
  /// </summary>
	public static int ProduceNpcCost = 50000;

		/// <summary>
  /// 新人能力初始值.
  /// </summary>
		public static float[] NpcStartAbility = new float[]{ 0.2f,0.5f };

		/// <summary>
  /// 最大NPC能力值.
  /// </summary>
	public static float maxNpcAbility = 2f;

		/// <summary>
  /// 最大NPC意识值.
  /// </summary>
	public static float maxNpcConsciousness = 99999;

		/// <summary>
  /// 获取一次能量或一次体力需要的秒数.这里已经作为单位分钟来使用了
  /// </summary>
	public static float npcActionTime = 5f;

		/// <summary>
  /// 每次加能量的值.
  /// </summary>
	public static int perAddEnergy = 10;

		/// <summary>
  /// 同时存在的能量极限值.
  /// </summary>
	public static int maxEnergy = 1500;

		/// <summary>
  /// 最终能量极限.
  /// </summary>
	public static int maxFinalEnergy = 3000;

		/// <summary>
  /// 基础学习能力x1.DeviceHelper.GetDeviceEffect(labList);
  /// 校训效果：共享数据的8%.X
  /// </summary>
	public static float baseStudy = 100;

		/// <summary>
  /// 每次加学习次数的值.
  /// </summary>
	public static float perAddStudy = 0.5f;

		/// <summary>
  /// 学习等级上限.X
  /// </summary>
	public static int MaxStudyLevel = 2;

		/// <summary>
  /// 科研等级上限.X
  /// </summary>
	public static int MaxStudyLevel_Tech = 5;

		/// <summary>
  /// Npc跑动速度.
  /// </summary>
	public static float NpcSpeed = 0.6f;

		/// <summary>
  /// 普通工作状态显示的名字ID.
  /// </summary>
		public static int[] NpcStateNameId = new int[]{ 12,13,14,18 };

		/// <summary>
  /// NPC工作所需时间
  /// </summary>
	public static float NpcWorkTime = 300; //X单作业总秒数X当下工作地Buffs%=所需时间

		/// <summary>
  /// 允许容纳的最大职位数 X
  /// </summary>
	public static int maxWorkPlace = 50;

		/// <summary>
  /// 概率增加工资 transform
  /// </summary>
		public static float[] EarnBigProb = new float[]{ 100,80 };

		/// <summary>
  /// 工资增加倍数 transform.
  /// </summary>
	public static float EarnBigFactor = 5;

		/// <summary>
  /// 概率增加交易经验 transform.
  /// </summary>
		public static float[] StudyBigProb = new float[]{ 100,80 };

		/// <summary>
  /// 经验增加倍数 transform.
  /// </summary>
	public static float StudyBigFactor = 3;

		/// <summary>
  /// 潜在值的经验增加.
  /// </summary>
	public static int AddTalentExp = 16;

		/// <summary>
  /// 大工作效果.
  /// </summary>
		public static float[] BigIncomeProb = new float[]{ 1000,997 };

		/// <summary>
  /// 倍数.
  /// </summary>
	public static float BigIncomeFactor = 5;

		/// <summary>
  /// 原概率
  /// </summary>
		public static float[] NpcErrorProb = new float[]{ 100,95.5f,65 };

		/// <summary>
		/// 开始出现错误的时间.
		/// </summary>
		public static int NpcErrorCoolDown = 9;
		
		/// <summary>
		/// 每个Npc花多少钱修复错误.
		/// </summary>
		public static int[] DealNpcErrorCost = new int[]{ 1500, 2000 };
		
		/// <summary>
		/// 处理错误的概率.
		/// </summary>
		public static int[] DealNpcErrorEffectProb = new int[]{ 100,75,75 };
		
		/// <summary>
		/// 错误修复减少数值
		/// </summary>
		public static int[] DealNpcErrorEffect = new int[]{ 20, 25 };

		/// <summary>
  /// 每隔多少时间进行去重计算.
  /// </summary>
	public static float ChouTime = 36;

		/// <summary>
  /// 每次立即去重消耗的钻石.
  /// </summary>
	public static int ChouCostGem = 300;

		/// <summary>
  /// 实验室(3,6)设施的效果，XX倍.
  /// </summary>
	public static float LabDeviceEffect_AddStudyFactor = 3f;

		/// <summary>
  /// 升级后实验室(3,6)设施的效果，XX倍.
  /// </summary>
	public static float LabDeviceEffect_AddStudyFactor2 = 6f;

		/// <summary>
  /// 每次升级实验室(自动研),设施加成增加数值.
  /// </summary>
	public static float LabDeviceEffect_AddStudyFactor3 = 2f;

		/// <summary>
  /// 每次充能得到钻石概率
  /// </summary>
		public static float[] StudyingGetGemProb = new float[]{ 100f,95f };

		/// <summary>
  /// 学习时得到最少钻石数.
  /// </summary>
	public static int StudyingGetMinGem = 1;

		/// <summary>
  /// 进行自动研究时，每X能量可获得1钻
  /// </summary>
	public static int StudyingGetOneGemCostEnergy = 600;

		/// <summary>
  /// 原作用系数
  /// </summary>
		public static float[] NpcCompanyPayFactor = new float[]{ 0.6f,1f };

		/// <summary>
  /// 邮差位置出现时间.
  /// </summary>
		public static int[] LabAshcan = new int[]{ 30, 60 };

		/// <summary>
  /// 给予的奖励.
  /// </summary>
		public static int[] LabRubbishAwardMoney = new int[]{ 2000, 4000 };

		/// <summary>
  /// 给予奖励的概率.
  /// </summary>
		public static int[] LabRubbishAwardGemProb = new int[]{ 100, 90 };

		/// <summary>
  /// 奖励钻石.
  /// </summary>
	public static int LabRubbishAwardGem = 10;

		/// <summary>
  /// 最大公司排名，超过这个名次的所有公司都在地图上没有位置.
  /// </summary>
	public static int CompanyRankNum = 21;

		/// <summary>
  /// 我的公司的图标.
  /// </summary>
	public static string MyCompanyIconPath = "art/ui/image/company_1";

		/// <summary>
  /// 我的公司图标颜色.
  /// </summary>
	public static Color MyCompanyIconColor = new Color(0.16f,0.83f,1f);

		/// <summary>
  /// 每买一个股票的进度增加.
  /// </summary>
	public static float PerBuyCompanyProgress = 10f;

		/// <summary>
  /// 改名的进度.
  /// </summary>
	public static float ChangeCompanyNameProgress = 75f;

		/// <summary>
  /// 一家公司的股票的进度上限.
  /// </summary>
	public static float CompanyProgress = 100f;

		/// <summary>
  /// 可买暗面科技的最少股权比例.
  /// </summary>
	public static float HalfBlackTechCondition = 51f;

		/// <summary>
  /// 每拥有X个暗面科技获得股票进度上限的加成.
  /// </summary>
	public static float HalfBlackTechFactor = 0.5f;

		/// <summary>
  /// 公司升级效果.原系数
  /// </summary>
		public static float CompanyBonusFactor = 0.1f;

		/// <summary>
  /// 公司升级时间、花销.
  /// </summary>
		public static int[] CompanyBonusTime = new int[]{ 6, 12 };

		/// <summary>
  /// 每份公司股权的价格上限.
  /// </summary>
	public static int MaxCompanyBonus = 1000000000;

		/// <summary>
  /// 公司股价新的一天，增加.
  /// </summary>
	public static int CompanyPriceChangeTime = 2;

		/// <summary>
  /// 公司价格变化的世界时间间隔.
  /// </summary>
	public static int CompanyRobotSalaryChangeTime = 3;

		/// <summary>
  /// 公司机器人每几个月增加一次工资(训话).
  /// </summary>
	public static int CompanyRobotGetMoneyTime = 1;

		/// <summary>
  /// 公司股权改变时的变化.
  /// </summary>
		public static float[] CompanyPriceAddFactor = new float[]{ 1.005f,1.01f };

		/// <summary>
  /// 公司职位名称.
  /// </summary>
		public static int[] CompanyPostInfoId = new int[]{ 518, 519, 520, 521, 522 };

		/// <summary>
  /// 面试需要达到的暗面科技砍价时间的倍数.
  /// </summary>
	public static float InterviewCondition = 1.05f;

		/// <summary>
  /// 面试成功概率.
  /// </summary>
		public static float[] RobotInterviewProb = new float[]{ 100f,70f };

		/// <summary>
  /// 面试成功概率的计算.
  /// </summary>
	public static float InterviewProbAddBase = 100f;

		/// <summary>
  /// 加入公司的机器人的工资.
  /// </summary>
	public static int CompanyRobotSalary = 60000;

		/// <summary>
  /// 加入公司的机器人的会长的工资.
  /// </summary>
	public static int CompanyRobotLeaderSalary = 166666;

		/// <summary>
  /// 购买公司需要的条件的系数.
  /// </summary>
	public static float BuyCompanyConditionFactor = 1.3f;

		/// <summary>
  /// 当玩家加入公司时，会长能力会得到一定加成(稻盛和夫).
  /// </summary>
	public static float IntoCompanyLeaderEffect = 0.2f;

		/// <summary>
  /// 公司机器人市值达到某个百分比时解锁股权的错位，按顺序对应职位.
  /// </summary>
		public static float[] RobotGetShares = new float[]{ 1f,1f,1f,1f,1f };

		/// <summary>
  /// 公司机器人市值达到某个百分比时解锁股权的错位，按顺序对应职位.
  /// </summary>
		public static int[] RobotGetSharesCondition = new int[]{ 1, 2, 3, 4, 5 };

		/// <summary>
  /// 查看奖励的等待时间.
  /// </summary>
	public static int awardTime = 150;

		/// <summary>
  /// X概率购买1750，1/3概率购买1555
  /// </summary>
		public static float[] awardGemProb = new float[]{ 100,50 };

		/// <summary>
  /// 查看视频获取的金币数.
  /// </summary>
	public static int awardMoney = 300000;

		/// <summary>
  /// 查看视频获取的钻石数.
  /// </summary>
	public static int awardGem = 40;

		/// <summary>
  /// 分享获取的钻石数.
  /// </summary>
	public static int shareAwardGem = 150;

		/// <summary>
  /// 每天可以领取头像奖励的次数.
  /// </summary>
	public static int shareAwardTimes = 7;

		/// <summary>
  /// 审核模式下获取的钻石数.
  /// </summary>
	public static int reviewAwardGem = 300;

		/// <summary>
  /// 审核模式下尽早让玩家触发分享.
  /// </summary>
		public static int[] showAwardShareBtnTime = new int[]{ 2030,1,4,1,1 };

		/// <summary>
  /// 黑市的时间.
  /// </summary>
	public static int BlackAwardTime = 60;
	
	
	
	
	
	
	
	
	
	//以下为2代参数//////////////

	
	//税收
	/// <summary>
  /// 税收时间 每年4月3号 开启本次生效
  /// </summary>
		public static int[] TaxTime = new int[]{ 4, 3, 1 };

		/// <summary>
  /// 偷税事件生效时长 单位真实秒
  /// </summary>
	public static float TaxEventEffectiveTime = 300;

		/// <summary>
  /// 税收额罚款比例
  /// </summary>
	public static float TaxFineFactor = 0.20f;
	
	//NPC不缴纳税款概率配置
	//概率基数10000 ，初始概率 ，每增加等级增加概率
		/// <summary>
  /// 原不交系数
  /// </summary>
		public static float[] NotPayTaxProb = new float[]{ 100, 80 };

		/// <summary>
  /// 每1级科研锁所增加的不缴纳概率
  /// </summary>
	public static float perNotPayTaxAddProb = 20f;

		/// <summary>
  /// 不缴纳税款时，需要补缴的倍数 最终补缴金额 = 暂缴纳的税额（1-作用概率）* 倍数
  /// </summary>
	public static float NotPayTaxFineFactor = 3f;

		/// <summary>
  /// 免除税收所需金币
  /// </summary>
	public static int DutyFreeMoney = 100000;
	
	//来访
		/// <summary>
  /// 科研等级大于条件的NPC才有概率发生来访，否则必定豁免税款
  /// </summary>
	public static int VisitEventStartCondition = 25;

		/// <summary>
  /// 拜访发生时间 每年2月 10月 开启本次生效
  /// </summary>
		public static int[] VisitTime = new int[]{ 2, 10, 1 };

		/// <summary>
  /// 拜访事件生效时长 单位真实秒
  /// </summary>
	public static float VisitEventEffectiveTime = 300;

		/// <summary>
  /// 拜访事件发生概率
  /// </summary>
		public static float[] VisitEventProb = new float[]{ 100,45 };

		/// <summary>
  /// 拜访特斯拉人员的处理结果 概率 错位
  /// </summary>
		public static float[] VisitEvent_ResultProb = new float[]{ 100,30,55,100 };

		/// <summary>
  /// 成功或失败给予玩家的钻石
  /// </summary>
	public static int VisitEventAwardGem = 40;

		/// <summary>
  /// 成功时给予玩家的拍响作用
  /// </summary>
	public static float VisitEventAwardmoneyFactor = 0.5f;

		/// <summary>
  /// 从不缴纳税收开始到收到特斯拉来访间隔的缴纳次数>3时，再次缴纳额外获得5颗钻石
  /// </summary>
	public static int PayTaxAwardCondition = 10;

		/// <summary>
  /// 追加给予的钻石数
  /// </summary>
	public static int PayTaxAwardGem = 50;
	
	//意识气泡事件
		/// <summary>
  /// 至少1个NPC意识大于2且大于200才开局，每十五分钟判断
  /// </summary>
	public static int ConsciousnessEventCondition = 15;

		/// <summary>
  /// 意识事件触发概率
  /// </summary>
		public static float[] ConsciousnessEventProb = new float[]{ 3600,3594 };

		/// <summary>
  /// 每次次事件的奖励
  /// </summary>
	public static int ConsciousnessEventAwardParam = 2;
	
	//购买暗面股权
		/// <summary>
  /// 购买暗面股权事件发生的年份
  /// </summary>
	public static int BuyShareEventStartYear = 5;

		/// <summary>
  /// 每次可增长的倍数
  /// </summary>
		public static int[] BuyShareEventTime_Month = new int[]{ 3, 9 };

		/// <summary>
  /// 增长发生的时间
  /// </summary>
		public static int[] BuyShareEventTime = new int[]{ 4, 10, 4 };

		/// <summary>
  /// 每次申购暗面众筹股权相当于购买的股权的倍数
  /// </summary>
	public static float BuyShareEventFactor = 2;

		/// <summary>
  /// 分红的奖励发生时间
  /// </summary>
		public static int[] DividendsTime = new int[]{ 1, 1, 2, 2 };

		/// <summary>
  /// 购买增资的股权
  /// </summary>
		public static float BuyShareEventShare = 10f;

		/// <summary>
  /// 可购买的最小股权
  /// </summary>
	public static float MinCurShare = 51f;

		/// <summary>
  /// 购买暗面股权的有效期
  /// </summary>
	public static float BuyShareEventEffectiveTime = 600;

		/// <summary>
  /// 重复购买暗面股权 = 相应比例的购买因子计算
  /// </summary>
	public static float ReBuyShareEventFactor = 3;

	//暗面出售暗面道具
		/// <summary>
  /// 暗面道具出售事件有效期
  /// </summary>
	public static float SellItemEventEffectiveTime = 600;

		/// <summary>
  /// 购买的价格
  /// </summary>
	public static int SellItemEventCost = 40;

		/// <summary>
  /// 最终有效期，就是特斯拉的2代科技，1-X代科技
  /// </summary>
		public static int[] SellItemEventTime_Month = new int[]{ 4, 8, 12 };

		/// <summary>
  /// 最终有效期时间点
  /// </summary>
		public static int[] SellItemEventTime = new int[]{ 4, 1, 4 };

		/// <summary>
  /// 收购效果持续时间
  /// </summary>
	public static float SellItemEventEffectTime = 600;
	
	//看广告替代等待
		/// <summary>
  /// 生产机器人需要的时间 比例
  /// </summary>
	public static float ReducedProduceNpcTimeFactor_AD = 0.4f;

		/// <summary>
  /// 购买科研需要的时间比例
  /// </summary>
	public static float ReducedResearchTimeFactor_AD = 0.4f;

		/// <summary>
  /// 购买股权需要的时间比例
  /// </summary>
	public static float ReducedCompanyRobotNeedTimeFactor_AD = 0.3f;

		/// <summary>
  /// 立即完成需要的钻石
  /// </summary>
	public static float ProduceNpcRightNowCost = 50;

		/// <summary>
  /// 立即生产机器人的最小花费
  /// </summary>
	public static float MinProduceNpcRightNowCost = 10;

		/// <summary>
  /// 立即完成科研需要的钻石
  /// </summary>
	public static float GetTechRightNowCostBase = 500;

		/// <summary>
  /// 基础时间一定是一个月=50000
  /// </summary>
	public static float GetTechRightNowCostBaseTime = 50000;

		/// <summary>
  /// 立即完成科研的最小花费
  /// </summary>
	public static float MinGetTechRightNowCost = 100;

		/// <summary>
  /// 立即购买股权完成需要的钻石
  /// </summary>
	public static float CompanyRightNowCostBase = 300;

		/// <summary>
  /// 立即购买股权完成 基础时间一定是一个月=50000
  /// </summary>
	public static float CompanyRightNowCostBaseTime = 50000;

		/// <summary>
  /// 立即购买股权完成的最小花费
  /// </summary>
	public static float MinCompanyRightNowCost = 60;

	//人工雇佣增加成本
	//每人工服务一次，会增加花费
		/// <summary>
  /// 人工服务需求，后的次数增加进度
  /// </summary>
	public static float HumanDealAddCostTime = 200;

		/// <summary>
  /// 增加倍率
  /// </summary>
	public static float HumanDealAddCostFactor = 0.5f;

		/// <summary>
  /// 病毒缓冲基数.
  /// </summary>
	public static float BaseAddObstacle = 111.0f;

		/// <summary>
  /// 人工应答机器人获得经验的效果增加比例.
  /// </summary>
	public static float HumanReplyExpFactor = 1f;

		/// <summary>
  /// 攻击力计算.
  /// </summary>
	public static float RobotPowerAdd = 100f;

		/// <summary>
  /// 每次技能升级增加的值.
  /// </summary>
	public static float RobotPowerAddBySkillUP = 1f;

		/// <summary>
  /// NPC出生位置.
  /// </summary>
	public static float[][] SceneInitPos = new float[][]{ new float[2],new float[]{ 53.55f,0f } };

		/// <summary>
  /// Max位置.
  /// </summary>
		public static float[][] SceneMaxPos = new float[][]{ new float[]{ 0f,1f },new float[]{ 56f,0f } };

		/// <summary>
  /// PC移动限制.
  /// </summary>
		public static float[][] SceneMinPos = new float[][]{ new float[]{ 0f,-7.8f },new float[]{ 44f,0f } };

	//小实验室场景位置.
	public static float SmallSceneX = -4.5f;
	/// <summary>
	/// SmallSceneX and SmallSceneY together give one position for the small lab scene. They are
	/// kept as two separate floats instead of a Vector2, so both fields have to be changed together
	/// when the position moves.
	/// </summary>
	public static float SmallSceneY = -0.2f;

	/// <summary>
	/// This value equals ChangeSceneTime (1.5f), but the two fields are independent. Changing one
	/// does not change the other, so a scene switch and its loading screen can drift apart unless
	/// both are edited.
	/// </summary>
	public static float loadingTime = 1.5f;

	//审核时间
	public static int[] reviewTime = new int[]{2030,6,1,1,1};

	//指引.
	public static int GuideIndex_01 = 05;
	/// <summary>
	/// The three guide indices rise in order: 5, 11, 13. The leading zero in GuideIndex_01 (written
	/// 05) is only formatting. C# has no octal integer literals, so 05 is decimal 5.
	/// </summary>
	public static int GuideIndex_02 = 11;
	/// <summary>
	/// Kept above GuideIndex_02 (11) so the three steps stay in ascending order.
	/// </summary>
	public static int GuideIndex_03 = 13;

	//文字让玩家看着状态不一样.
	public static Color Text_CostNotEnough = new Color(1,0,0);
	/// <summary>
	/// The three-argument Color constructor sets alpha to 1, so both cost colours are fully opaque.
	/// Red (1,0,0) marks a cost the player cannot afford and yellow (1,1,0) marks a normal cost.
	/// They differ only in the green channel.
	/// </summary>
	public static Color Text_CostNormal = new Color(1,1,0);
	/// <summary>
	/// Five opaque text colours for money, chosen by index 0 to 4: white, green, yellow, orange and
	/// black. Reading index 5 or higher throws IndexOutOfRangeException. Adding a new tier
	/// therefore means growing this array as well, not just passing a larger index.
	/// </summary>
	public static Color[] Text_Money = new Color[]{ new Color(1,1,1),new Color(0,1,0.25f),new Color(1,1,0),new Color(1,0.43f,0),new Color(0,0,0) };

	//创业公司Image 颜色 .
		public static Color[] Img_CompanyInfo = new Color[]{ new Color(1,1,1),new Color(1,1,0) };

		/// <summary>
  /// 创业公司Image 文字颜色变化.
  /// </summary>
		public static Color[] Img_CompanyInfoTxt = new Color[]{ new Color(1,1,1),new Color(0,1,0) };

		/// <summary>
  /// 奖励显示图片.
  /// </summary>
		public static string[] AwardIconPath = new string[]{ "art/ui/money/money","art/ui/money/gem" };

		/// <summary>
  /// 关卡配置
  /// </summary>
	public static int NeedRepair_GoalIndex01 = 27;

	/// <summary>
	/// The second goal index (30) comes after NeedRepair_GoalIndex01 (27). Together they give two
	/// goal positions that share the repair requirement.
	/// </summary>
	public static int NeedRepair_GoalIndex02 = 30;

	//兑换钻石比例
	public static int exchangeGemFactor = 10000000;
	//最终用于兑换钻石的最大次数
	public static int exchangeGem_Max = 10000;


	//玩家极限能量值
	public static long Player_maxEnergy = 99999999;
    //玩家极限临时能量值
    public static long Player_maxTempEnergy = 9999999;
    //玩家每次加的能量
    public static int Player_perAddEnergy = 100;
	//最大军队值
	public static int maxRaceArmy = 99999999;
	
	//最大战力值.
	public static int maxRaceFighting = 99999999;

	//最大关系值.
	public static int maxRaceRelationship = 6;

		/// <summary>
  /// 每年科技合作结束后，给予他方的惩罚的钱
  /// </summary>
	public static int perYearCooperationPunishment = 500000;

		/// <summary>
  /// 触发战斗的最小军队值
  /// </summary>
	public static int minBattleArmy = 1000;

		/// <summary>
  /// 战斗时 消耗的军队值 = curArmy * BattleArmyFactor
  /// </summary>
	public static float BattleArmyFactor = 0.1f;
	
	
	
	//技术点功能相关////////////////////////
	//以下为2.2代参数//////////////
	
	/// <summary>
		/// 开局以当前资金数为x=1
		/// 游戏时间增加3个月后，更新x.
		/// </summary>
	public static int StartGemExchangeEnergy = 1000;
		
	/// <summary>
		/// 开局以当前资金数为x=1
		/// 游戏时间增加3个月后，更新x.
		/// </summary>
		public static float[] EnergyScale = new float[]{ 1f,2f,4f,6f,7f,8f,9f,10f,10.1f,10.2f,10.3f,10.4f,10.5f,10.6f,10.7f,10.8f,10.9f,11f,11.1f,11.2f };

		/// <summary>
		/// 开局以当前资金数为x=1
		/// 游戏时间增加3个月后，更新x.
		/// </summary>
		public static float[] DevelopScale1 = new float[]{ 1f,2f,4f,6f,7f,8f,9f,10f,10.1f,10.2f,10.3f,10.4f,10.5f,10.6f,10.7f,10.8f,10.9f,11f,11.1f,11.2f };
	
	/// <summary>
		/// 开局以当前资金数为x=1
		/// 游戏时间增加3个月后，更新x.
		/// </summary>
		public static float[] DevelopScale2 = new float[]{ 1f,2f,4f,6f,7f,8f,9f,10f,10.1f,10.2f,10.3f,10.4f,10.5f,10.6f,10.7f,10.8f,10.9f,11f,11.1f,11.2f };
	
	/// <summary>
		/// 查看奖励的等待时间.
		/// </summary>
	public static int awardTime2 = 150;
	
	/// <summary>
		/// 查看视频获取的钻石数.
		/// </summary>
	public static int awardGem2 = 40;
	
	
	
	//大事件相关////////////////////////
	//以下为2.4代参数//////////////
		//空格解锁参数
	public static string focusCode = "DEAX2950AQ";//密码
	/// <summary>
	/// At 300 this reward equals reviewAwardGem. Even when added to a balance near maxGem it stays
	/// within int range only if the total is clamped to maxGem. For example, 2,000,000,000 + 300 is
	/// still below int.MaxValue, so one award cannot wrap the value.
	/// </summary>
	public static int focusAwardGem = 300;//钻石奖励

	//达到此钱数，出现开启游戏的icon
	public static int ShowNewGameBtnCondition = 50;
}
