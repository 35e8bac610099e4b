/// <summary>
/// 语言-常量
/// </summary>
public class LanguageConstantUtils{
    /// <summary>
    /// Most fields in this class hold a digit-only string. Others hold literal Chinese text, or a
    /// composite format string with {0}-style placeholders for string.Format. All are plain string
    /// consts, so nothing in the type tells a caller which kind a field holds. Being const, each
    /// value is copied into calling assemblies at compile time, and they must be rebuilt before an
    /// edit here reaches them.
    /// </summary>
    public const string VipLanguage1 = "351000600";
    public const string VipLanguage2 = "351000610";
    public const string VipLanguage3 = "351000711";
    public const string VipLanguage4 = "351000640";
    public const string VipLanguage5 = "351000650";
    public const string VipLanguage6 = "351000735";
    public const string VipLanguage7 = "351000712";
    public const string VipLanguage8 = "351000360";
    public const string VipLanguage9 = "351000370";
    /// <summary>
    /// Carries the same value as VipLanguage6, 351000735. The two are separate constants, so
    /// editing one leaves the other as it is.
    /// </summary>
    public const string VipLanguage10 = "351000735";
    public const string VipLanguage11 = "351110015";
    public const string VipLanguage12 = "351000130";
    public const string VipLanguage13 = "351000140";
    public const string VipLanguage14 = "351000713";
    public const string VipLanguage15 = "351000714";
    public const string VipLanguage16 = "351000715";
    public const string VipLanguage17 = "351000716";
    public const string VipLanguage18 = "351000751";
    public const string VipLanguage19 = "351000752";
    public const string VipLanguage20 = "351000580";
    public const string VipLanguage21 = "351000570";
    public const string VipLanguage22 = "351000300";
    public const string VipLanguage23 = "461200040";
    public const string VipLanguage24 = "461200050";
    public const string VipLanguage25 = "461200060";
    public const string VipLanguage26 = "461200020";
    public const string VipLanguage27 = "351000260";
    public const string VipLanguage28 = "351000250";
    public const string VipLanguage29 = "460200003";
    public const string VipLanguage30 = "460200004";
    public const string VipLanguage31 = "351000320";
    public const string VipLanguage32 = "351000310";
    public const string VipLanguage33 = "461200080";
    /// <summary>
    /// Sits between VipLanguage33 and VipLanguage34 with a four-digit suffix rather than the next
    /// number. It holds a value distinct from VipLanguage33's.
    /// </summary>
    public const string VipLanguage3301 = "461200070";
    public const string VipLanguage34 = "351000420";
    public const string VipLanguage35 = "351000430";
    public const string VipLanguage36 = "351000440";
    public const string VipLanguage37 = "351000450";
    public const string VipLanguage38 = "351000150";
    public const string VipLanguage39 = "351000160";
    public const string VipLanguage40 = "462000020";
    public const string VipLanguage41 = "462000010";
    /// <summary>
    /// Literal text rather than a digit string, unlike the fields around it. It has no placeholder,
    /// so it is shown exactly as written.
    /// </summary>
    public const string VipLanguage42 = "您赠送给好友的VIP已生效，赠送信息已发送至好友";
    // 倒计时：%s天%s小时
    public const string VipLanguage43 = "倒计时：{0}天{1}小时";
    /// <summary>
    /// Like VipLanguage43 above, this uses composite placeholders rather than the %s of that
    /// remark. string.Format(VipLanguage43, 3, 5) gives 倒计时：3天5小时, with the arguments filling {0}
    /// and {1} in order. string.Format(VipLanguage44, "05:20") gives 倒计时：05:20.
    /// </summary>
    public const string VipLanguage44 = "倒计时：{0}";
    /// <summary>
    /// Every Coupon field is a digit string. The remarks on CouponLanguage4 and CouponLanguage17
    /// show a {0} and a color tag, but the values themselves are digit strings with no placeholder.
    /// </summary>
    public const string CouponLanguage1 = "451100023";
    public const string CouponLanguage2 = "451100028";
    public const string CouponLanguage3 = "451100029";
    // 给好友的担心值增添{0}格
    public const string CouponLanguage4 = "451100002";
    public const string CouponLanguage5 = "451100003";
    public const string CouponLanguage6 = "451100006";
    public const string CouponLanguage7 = "451100007";
    public const string CouponLanguage8 = "451100021";
    /// <summary>
    /// Repeats CouponLanguage1's value, 451100023. The two fields give the same string as long as
    /// neither is edited.
    /// </summary>
    public const string CouponLanguage9 = "451100023";
    /// <summary>
    /// Shares 651000039 with TrainLanguage21, and CouponLanguage11 on the next line shares
    /// 451100024 with TrainLanguage22. The Coupon and Train groups therefore overlap in value.
    /// </summary>
    public const string CouponLanguage10 = "651000039";
    public const string CouponLanguage11 = "451100024";
    public const string CouponLanguage12 = "651000032";
    public const string CouponLanguage13 = "451100015";
    public const string CouponLanguage14 = "451100016";
    public const string CouponLanguage15 = "451100022";
    public const string CouponLanguage16 = "451100010";
    // 优惠券有效期剩余:<color=#FF1919>{0}</color>
    public const string CouponLanguage17 = "460200310";
    public const string DeepEvalLanguage1 = "460400071";
    public const string DeepEvalLanguage2 = "460400095";
    public const string DeepEvalLanguage3 = "460400072";
    public const string DeepEvalLanguage4 = "460400073";
    // 再来一次
    public const string DeepEvalLanguage5 = "460400100";
    public const string DeepEvalLanguage6 = "460400065";
    /// <summary>
    /// Literal text with no placeholder, while the other DeepEval fields hold digit strings.
    /// </summary>
    public const string DeepEvalLanguage7 = "即将取消本次测评到首页，是否继续";
    // 本场战绩
    public const string SettleLanguage1 = "461000010";
    // 正确率
    public const string SettleLanguage2 = "461000015";
    // 平均反应速度
    public const string SettleLanguage3 = "461000020";
    // 用时
    public const string SettleLanguage4 = "461000005";
    // 总脑力值
    public const string SettleLanguage5 = "351000743";
    // 反应速度
    public const string SettleLanguage6 = "460400015";
    public const string SettleLanguage7 = "461300010";
    // 推送
    public const string SettleLanguage8 = "461300020";
    // 快去和好友分享你的竞赛成绩
    public const string SettleLanguage9 = "700100262";
    public const string SettleLanguage10 = "700100263";
    // 复制
    public const string SettleLanguage11 = "10300008";
    // 复制成功
    public const string SettleLanguage12 = "10300031";
    // 确定
    public const string SettleLanguage13 = "10300009";
    // 享受特权
    public const string SettleLanguage14 = "700100197";
    // 本场战绩
    public const string SettleLanguage15 = "460400030";
    /// <summary>
    /// SettleLanguage15 above carries the same remark as SettleLanguage1 but a different value
    /// (460400030 against 461000010). Going by the remark alone, the two could easily be mixed up.
    /// </summary>
    public const string SettleLanguage16 = "460400035";
    // 反应速度
    public const string SettleLanguage17 = "460400025";
    public const string SettleLanguage18 = "460400040";
    // 团队加成
    public const string SettleLanguage19 = "460400045";
    // 破关加成
    public const string SettleLanguage20 = "460400050";
    /// <summary>
    /// Same value as OthLanguage5, 700100166, whose remark reads QQ号. PhoneLanguage2 likewise
    /// shares 100100022 with OthLanguage21.
    /// </summary>
    public const string PhoneLanguage1 = "700100166";
    // 更换手机号
    public const string PhoneLanguage2 = "100100022";
    // 更改邮箱
    public const string PhoneLanguage3 = "651000074";
    // 填写后续意见
    public const string PhoneLanguage4 = "651000076";
    // 请选择意见类型
    public const string PhoneLanguage5 = "651000078";
    // 手机号
    public const string PhoneLanguage6 = "100100038";
    public const string PhoneLanguage7 = "651000025";
    // 解绑
    public const string PhoneLanguage8 = "100300008";
    // 修改昵称
    public const string PhoneLanguage9 = "700100148";
    // 修改密码
    public const string PhoneLanguage10 = "700100149";
    public const string PhoneLanguage11 = "700100308";
    // 微信
    public const string PhoneLanguage12 = "450600023";
    /// <summary>
    /// One of the few Phone fields holding literal text instead of a digit string, so it is shown
    /// as written.
    /// </summary>
    public const string PhoneLanguage13 = "您已绑定QQ与微信账号，暂不支持换绑与解绑";
    public const string PhoneLanguage14 = "463100020";
    public const string PhoneLanguage15 = "463100030";
    public const string PhoneLanguage16 = "463100040";
    // 脑力对比
    public const string WeeklyLanguage1 = "461400020";
    // 训练统计
    public const string WeeklyLanguage2 = "461400030";
    // 升级
    public const string WeeklyLanguage3 = "800300001";
    public const string WeeklyLanguage4 = "800300002";
    public const string WeeklyLanguage5 = "800300003";
    public const string WeeklyLanguage6 = "800300004";
    public const string WeeklyLanguage7 = "800300005";
    public const string WeeklyLanguage8 = "800300006";
    // 分享本周脑力变化
    public const string WeeklyLanguage9 = "651000043";
    // 训练时长(分钟)
    public const string WeeklyLanguage10 = "461400040";
    // 本周脑力超越了{0}%的用户
    public const string WeeklyLanguage11 = "本周脑力超越了{0}%的用户";
    /// <summary>
    /// Has no placeholder, and the 0 is part of the text. string.Format with a count returns it
    /// unchanged, whereas WeeklyLanguage11 above turns 42 into 本周脑力超越了42%的用户.
    /// </summary>
    public const string WeeklyLanguage12 = "本周您累计训练了0个项目。";
    // 智动脑力
    public const string MatchLanguage1 = "200200230";
    public const string MatchLanguage2 = "200200440";
    // 推荐好友助力智动畅玩智动
    public const string MatchLanguage3 = "200200240";
    public const string MatchLanguage4 = "200200450";
    // 立即报名
    public const string MatchLanguage5 = "200200175";
    public const string MatchLanguage6 = "200200172";
    // 当前脑力值：
    public const string MatchLanguage7 = "200200410";
    // 分享后即可报名智动脑力
    public const string MatchLanguage8 = "200200400";
    // 智能积分：100
    public const string MatchLanguage9 = "200200420";
    // 为好友助力
    public const string MatchLanguage10 = "200200430";
    // 脑力赛道:
    public const string MatchLanguage11 = "200200310";
    public const string MatchLanguage12 = "200200130";
    // 返回主页
    public const string MatchLanguage13 = "200200060";
    // 等待你的演出
    public const string MatchLanguage14 = "200200070";
    public const string MatchLanguage15 = "200200140";
    public const string MatchLanguage16 = "351000742";
    // 排行
    public const string MatchLanguage17 = "200200300";
    public const string MatchLanguage18 = "200200290";
    // 段位
    public const string MatchLanguage19 = "200200275";
    // 当前总排名
    public const string MatchLanguage20 = "200200270";
    // 称号:
    public const string MatchLanguage21 = "200200285";
    public const string MatchLanguage22 = "200200280";
    // 教练
    public const string MatchLanguage23 = "200200320";
    public const string MatchLanguage24 = "200200330";
    public const string MatchLanguage25 = "200200340";
    // 评分:88
    public const string MatchLanguage26 = "200200350";
    // 距下个段位还差18%智能积分
    public const string MatchLanguage27 = "200200360";
    // 记忆:8
    public const string MatchLanguage28 = "200200370";
    // 坚持:98
    public const string MatchLanguage29 = "200200380";
    // 脑力王者
    public const string MatchLanguage30 = "200200390";
    /// <summary>
    /// MatchLanguage31 to MatchLanguage33 carry no remark, so their values are all that identifies
    /// them.
    /// </summary>
    public const string MatchLanguage31 = "200200490";
    public const string MatchLanguage32 = "461900150";
    public const string MatchLanguage33 = "461900160";
    public const string TrainLanguage1 = "700100278";
    public const string TrainLanguage2 = "601000050";
    public const string TrainLanguage3 = "700100032";
    public const string TrainLanguage4 = "700100033";
    public const string TrainLanguage5 = "700100026";
    // 作业
    public const string TrainLanguage6 = "351000771";
    // 运动
    public const string TrainLanguage7 = "351000773";
    public const string TrainLanguage8 = "351000749";
    // 生活
    public const string TrainLanguage9 = "351000740";
    // 进程
    public const string TrainLanguage10 = "351000741";
    public const string TrainLanguage11 = "700100116";
    public const string TrainLanguage12 = "450500030";
    // 训练完成
    public const string TrainLanguage13 = "350100110";
    public const string TrainLanguage14 = "350100165";
    // 反应时间最优
    public const string TrainLanguage15 = "350100150";
    public const string TrainLanguage16 = "350100155";
    public const string TrainLanguage17 = "450600003";
    public const string TrainLanguage18 = "450600006";
    // 训练介绍
    public const string TrainLanguage19 = "651000028";
    // 支持设备
    public const string TrainLanguage20 = "651000038";
    /// <summary>
    /// Same value as CouponLanguage10, and TrainLanguage22 on the next line matches
    /// CouponLanguage11.
    /// </summary>
    public const string TrainLanguage21 = "651000039";
    public const string TrainLanguage22 = "451100024";
    public const string TrainLanguage23 = "351200005";
    public const string TrainLanguage24 = "460400070";
    // 训练
    public const string TrainLanguage25 = "351000739";
    // 行动
    public const string TrainLanguage26 = "351000738";
    /// <summary>
    /// Takes one argument: string.Format(TrainLanguage27, "X") gives 今日推荐：X. It is the only format
    /// string among the Train fields.
    /// </summary>
    public const string TrainLanguage27 = "今日推荐：{0}";
    // 关闭
    public const string TrainLanguage28 = "461900020";
    public const string TrainLanguage29 = "461900030";
    /// <summary>
    /// Same value as SettleLanguage8, 461300020, whose remark reads 推送.
    /// </summary>
    public const string ChallengeLanguage1 = "461300020";
    public const string ChallengeLanguage2 = "700100114";
    public const string ChallengeLanguage3 = "700100115";
    public const string ChallengeLanguage4 = "200200455";
    public const string ChallengeLanguage5 = "200200460";
    public const string ChallengeLanguage6 = "351000776";
    public const string ChallengeLanguage7 = "460400075";
    public const string ChallengeLanguage8 = "460400105";
    public const string ChallengeLanguage9 = "351000755";
    public const string ChallengeLanguage10 = "351000759";
    public const string ChallengeLanguage11 = "700100118";
    public const string ChallengeLanguage12 = "351000679";
    public const string ChallengeLanguage13 = "700100169";
    /// <summary>
    /// Has eight digits where most values in the class have nine, as do SettleLanguage11 to
    /// SettleLanguage13. The digits are kept exactly as given.
    /// </summary>
    public const string ChallengeLanguage14 = "10300035";
    public const string ChallengeLanguage15 = "351000756";
    public const string ChallengeLanguage16 = "700100216";
    public const string ChallengeLanguage17 = "351000682";
    public const string ChallengeLanguage18 = "250300050";
    public const string ChallengeLanguage19 = "250300051";
    public const string ChallengeLanguage20 = "100100051";
    public const string ChallengeLanguage21 = "460500010";
    public const string ChallengeLanguage22 = "700100234";
    public const string ChallengeLanguage23 = "700100171";
    public const string ChallengeLanguage24 = "200200476";
    public const string ChallengeLanguage25 = "200200475";
    // 签名
    public const string NodeLanguage1 = "450600018";
    public const string NodeLanguage2 = "450600019";
    // 称号
    public const string NodeLanguage3 = "351000709";
    public const string NodeLanguage4 = "700100550";
    public const string NodeLanguage5 = "700100554";
    public const string NodeLanguage6 = "700100553";
    public const string NodeLanguage7 = "700100551";
    public const string NodeLanguage8 = "460500020";
    public const string NodeLanguage9 = "460500030";
    public const string NodeLanguage10 = "451100018";
    public const string NodeLanguage11 = "451100017";
    public const string NodeLanguage12 = "350100170";
    public const string NodeLanguage13 = "350100175";
    public const string NodeLanguage14 = "700100177";
    public const string NodeLanguage15 = "450100016";
    // 加办群聊
    public const string NodeLanguage16 = "351000495";
    // 创建群聊
    public const string NodeLanguage17 = "351000490";
    public const string NodeLanguage18 = "250200010";
    public const string NodeLanguage19 = "351100015";
    public const string NodeLanguage20 = "351100020";
    public const string NodeLanguage21 = "100200016";
    public const string NodeLanguage22 = "350100025";
    public const string NodeLanguage23 = "350100026";
    // 加好友
    public const string NodeLanguage24 = "350100145";
    // 通讯录
    public const string NodeLanguage25 = "351000680";
    // 好友请求
    public const string NodeLanguage26 = "350100160";
    // 选择添加的好友
    public const string NodeLanguage27 = "351000729";
    // 选择添加对方至少3人
    public const string NodeLanguage28 = "351000731";
    public const string NodeLanguage29 = "350100018";
    public const string NodeLanguage30 = "351000699";
    public const string NodeLanguage31 = "351000708";
    // 训练提醒
    public const string NodeLanguage32 = "450600180";
    public const string NodeLanguage33 = "450600210";
    // 即时通讯
    public const string NodeLanguage34 = "351000630";
    public const string NodeLanguage35 = "461600010";
    public const string NodeLanguage36 = "461600020";
    public const string NodeLanguage37 = "461600030";
    public const string NodeLanguage38 = "461600040";
    public const string NodeLanguage39 = "461600050";
    public const string NodeLanguage40 = "461600060";
    public const string NodeLanguage41 = "461600070";
    public const string NodeLanguage42 = "461600080";
    // 音效（开）
    public const string NodeLanguage43 = "音效（开）";
    /// <summary>
    /// NodeLanguage43 to NodeLanguage46 are literal labels in pairs. 43 and 44 read sound effects
    /// on and off, and 45 and 46 read music on and off.
    /// </summary>
    public const string NodeLanguage44 = "音效（关）";
    public const string NodeLanguage45 = "音乐（开）";
    public const string NodeLanguage46 = "音乐（关）";
    // 训练介绍
    public const string NodeLanguage47 = "训练介绍";
    // 需要{0}达到Lv{1}
    public const string NodeLanguage48 = "需要{0}达到Lv{1}";
    /// <summary>
    /// Literal text. NodeLanguage48 above takes two arguments in order, so
    /// string.Format(NodeLanguage48, "A", 5) gives 需要A达到Lv5.
    /// </summary>
    public const string NodeLanguage49 = "竞赛模式";
    // 敬请期待
    public const string NodeLanguage50 = "461300060";
    // 成为会员解锁{0}难度
    public const string NodeLanguage51 = "成为会员解锁{0}难度";
    /// <summary>
    /// NodeLanguage52 to NodeLanguage57 are literal text. Of these, only NodeLanguage57 takes an
    /// argument.
    /// </summary>
    public const string NodeLanguage52 = "常见问题";
    /// <summary>
    /// Same literal text as OthLanguage34.
    /// </summary>
    public const string NodeLanguage53 = "永久";
    public const string NodeLanguage54 = "限时折扣";
    public const string NodeLanguage55 = "已生效";
    public const string NodeLanguage56 = "昵称不可为空";
    /// <summary>
    /// string.Format(NodeLanguage57, 30) gives 超越了30%的用户. The % sign is part of the text, so the
    /// caller supplies only the number.
    /// </summary>
    public const string NodeLanguage57 = "超越了{0}%的用户";
    // VIP专属脑力报告
    public const string NodeLanguage58 = "300100016";
    public const string NodeLanguage59 = "300100014";
    public const string NodeLanguage60 = "200200465";
    public const string NodeLanguage61 = "200200470";
    /// <summary>
    /// The friend count fills {0}, so string.Format(NodeLanguage62, 4) gives 您的脑力超越了4位好友！.
    /// NodeLanguage63 takes its count the same way, while NodeLanguage64 takes none.
    /// </summary>
    public const string NodeLanguage62 = "您的脑力超越了{0}位好友！";
    public const string NodeLanguage63 = "您的脑力被{0}位好友超越了！";
    public const string NodeLanguage64 = "和好友比一比，共同进步！";
    // 需要{0}达到Lv{1}才能解锁\n分享助力解锁，提前{2}级别畅玩游戏
    public const string NodeLanguage65 = "需要{0}达到Lv{1}才能解锁\n分享助力解锁，提前{2}级别畅玩游戏";
    public const string NodeLanguage66 = "您的会员权益已永久生效";
    /// <summary>
    /// The count comes first here, as in 3条回复, while NodeLanguage69 puts its argument after 回复.
    /// </summary>
    public const string NodeLanguage67 = "{0}条回复";
    // 展开
    public const string NodeLanguage68 = "460500005";
    public const string NodeLanguage69 = "回复{0}";
    public const string NodeLanguage70 = "462700140";
    public const string NodeLanguage71 = "提交成功，关注反馈消息";
    public const string NodeLanguage72 = "462700120";
    public const string NodeLanguage73 = "462700130";
    public const string NodeLanguage74 = "462700030";
    /// <summary>
    /// The 25 appears only inside this text; nothing in this class holds a matching length.
    /// </summary>
    public const string NodeLanguage75 = "提醒语最多可支持25个字";
    /// <summary>
    /// NodeLanguage76 and NodeLanguage77 are the literal success and invalid-code texts for an
    /// invitation code.
    /// </summary>
    public const string NodeLanguage76 = "邀请码验证成功";
    public const string NodeLanguage77 = "邀请码无效";
    public const string NodeLanguage78 = "462900080";
    public const string NodeLanguage79 = "462200010";
    public const string NodeLanguage80 = "462900050";
    public const string NodeLanguage81 = "462900020";
    public const string NodeLanguage82 = "462900030";
    public const string NodeLanguage83 = "462900040";
    // 修改性别
    public const string NodeLanguage84 = "350100012";
    public const string NodeLanguage85 = "462800040";
    /// <summary>
    /// Literal text among digit strings; NodeLanguage87 after it is a digit string again.
    /// </summary>
    public const string NodeLanguage86 = "绑定QQ或微信需要进行身份验证";
    public const string NodeLanguage87 = "463000020";
    // 其他
    public const string GameLanguage1 = "450400005";
    public const string GameLanguage2 = "450400006";
    public const string GameLanguage3 = "450400009";
    public const string GameLanguage4 = "450400003";
    //  提示 敬请期待
    public const string PowerLanguage1 = "250100004";
    // 提示 重要通知
    public const string PowerLanguage2 = "250100005";
    public const string PowerLanguage3 = "250100003";
    // 字数不得超出限制
    public const string PowerLanguage5 = "250100006";
    public const string PowerLanguage7 = "250100007";
    public const string PowerLanguage8 = "250100008";
    public const string PowerLanguage9 = "350200001";
    // 返回
    public const string OthLanguage1 = "461500030";
    public const string OthLanguage2 = "100100026";
    public const string OthLanguage3 = "601000015";
    public const string OthLanguage4 = "450500001";
    // QQ号
    public const string OthLanguage5 = "700100166";
    // 定制
    public const string OthLanguage6 = "351000737";
    // 查看报告
    public const string OthLanguage7 = "461200030";
    public const string OthLanguage8 = "100100017";
    public const string OthLanguage9 = "100100029";
    public const string OthLanguage10 = "450100002";
    public const string OthLanguage11 = "450200020";
    public const string OthLanguage12 = "450200021";
    public const string OthLanguage13 = "250300049";
    public const string OthLanguage14 = "150100004";
    public const string OthLanguage15 = "150100005";
    public const string OthLanguage16 = "150100013";
    public const string OthLanguage17 = "350100021";
    public const string OthLanguage18 = "350100022";
    // 绑定手机号
    public const string OthLanguage19 = "100100031";
    public const string OthLanguage20 = "100100030";
    /// <summary>
    /// Same value as PhoneLanguage2, whose remark reads 更换手机号.
    /// </summary>
    public const string OthLanguage21 = "100100022";
    public const string OthLanguage22 = "100100027";
    public const string OthLanguage23 = "450100056";
    // 删除
    public const string OthLanguage24 = "100300011";
    public const string OthLanguage25 = "450600035";
    // 无权限
    public const string OthLanguage28 = "800136007";
    // 确认已选
    public const string OthLanguage29 = "800139201";
    // 已选
    public const string OthLanguage30 = "800139202";
    public const string OthLanguage31 = "461900040";
    /// <summary>
    /// From here to OthLanguage45, the group is mostly literal text and format strings, with a few
    /// digit strings in between.
    /// </summary>
    public const string OthLanguage32 = "确定要删除此条消息么？";
    // 密码
    public const string OthLanguage33 = "设置密码";
    /// <summary>
    /// Same literal text as NodeLanguage53. OthLanguage35 below formats a day count, so
    /// string.Format(OthLanguage35, 7) gives 7天.
    /// </summary>
    public const string OthLanguage34 = "永久";
    // 剩余{0}天
    public const string OthLanguage35 = "{0}天";
    // 当前版本 {0}
    public const string OthLanguage36 = "当前版本 {0}";
    public const string OthLanguage37 = "速读能力";
    public const string OthLanguage38 = "651000075";
    public const string OthLanguage39 = "651000077";
    /// <summary>
    /// string.Format(OthLanguage40, "X") gives 发布时间：X. OthLanguage41 and OthLanguage42 both take a
    /// count but differ in their suffix, 浏览 against 浏览量.
    /// </summary>
    public const string OthLanguage40 = "发布时间：{0}";
    public const string OthLanguage41 = "{0}浏览";
    public const string OthLanguage42 = "{0}浏览量";
    public const string OthLanguage43 = "450200081";
    public const string OthLanguage44 = "450200082";
    // 点赞
    public const string OthLanguage45 = "赞";
    // 长按续费按钮.可快速开关续费
    public const string OthLanguage46 = "460600175";
    public const string OthLanguage47 = "461800010";
    public const string OthLanguage48 = "461800020";
    public const string OthLanguage49 = "460700060";
    public const string OthLanguage50 = "460700070";
    public const string OthLanguage51 = "462800020";
    /// <summary>
    /// ComLanguage1 and ComLanguage2 carry no remark, so their values are all that identifies them.
    /// </summary>
    public const string ComLanguage1 = "800100001";
    public const string ComLanguage2 = "800100002";
    // 当前脑力为{0};
    public const string I18N_CURRENT_SCORE_FORMAT = "1016";
    // {0}%的用户;
    public const string I18N_RATIO_FORMAT = "1017";
    /// <summary>
    /// 取消支付
    /// </summary>
    public const string PAY_RESULT_CANCEL = "150300035";
    /// <summary>
    /// 支付失败
    /// </summary>
    public const string PAY_RESULT_FAILURE = "150300015";
    /// <summary>
    /// 支付成功
    /// </summary>
    public const string PAY_RESULT_SUCCESS = "150300013";
    /// <summary>
    /// 此功能暂时关闭
    /// </summary>
    public const string FUNCTIONCLOSED = "150100001";
    /// <summary>
    /// 更新失败,%s-%.1f%%.请确认网络顺畅,再重试
    /// </summary>
    public const string UPDATE_FAILURE = "100100024";
    /// <summary>
    /// 下载客户端失败，请稍候重试
    /// </summary>
    public const string PACKAGE_DOWNLOAD_FAILURE = "100100032";
    /// <summary>
    /// 检查客户端更新
    /// </summary>
    public const string DETECTION_PACKAGE = "100100041";
    public const string DETECTION_PACKAGE2 = "100100042";
    /// <summary>
    /// 智动畅玩有新的更新\n这次下载大概%dMB
    /// </summary>
    public const string UPDATE_PACKAGE = "100100047";
    /// <summary>
    /// 智动畅玩有新的更新
    /// </summary>
    public const string UPDATE_PACKAGE2 = "100100046";
    /// <summary>
    /// 求助者不能使用该功能
    /// </summary>
    public const string CANNOTUSEHELP = "450100055";
    /// <summary>
    /// 请求失败,请退出重试
    /// </summary>
    public const string REQUESTFAILURE = "100100023";
    /// <summary>
    /// 正在尝试登陆
    /// </summary>
    public const string TRYAUTOLOGIN = "100100025";
    /// <summary>
    /// 登录失败
    /// </summary>
    public const string LOGIN_FAILURE = "100100043";
    /// <summary>
    /// 服务器断开连接
    /// </summary>
    public const string SERVER_BUSY = "服务器繁忙，请重试！";
    /// <summary>
    /// 服务器通讯失败
    /// </summary>
    public const string GET_FAILURE = "100100044";
    /// <summary>
    /// 请输入正确的手机号码
    /// </summary>
    public const string INPUT_RIGHT_PHONE = "100200017";
    /// <summary>
    /// 分享成功
    /// </summary>
    public const string SHARE_SUCCESS = "450200001";
    /// <summary>
    /// 分享失败
    /// </summary>
    public const string SHARE_FAILURE = "350200010";
    /// <summary>
    /// 分享被取消
    /// </summary>
    public const string SHARE_CANCEL = "350200011";
    /// <summary>
    /// 帮助
    /// </summary>
    public const string TITLE_HELP = "450500003";
    /// <summary>
    /// 详情
    /// </summary>
    public const string TITLE_DETAIL = "450500005";
    /// <summary>
    /// 通关正式游戏最新难度解锁
    /// </summary>
    public const string APPELLATION_LEVEL = "250200001";
    /// <summary>
    /// 未透露
    /// </summary>
    public const string UNKNOWN = "350100023";
    /// <summary>
    /// 请选择
    /// </summary>
    public const string CHOOSE = "350100049";
    /// <summary>
    /// 该星座不存在
    /// </summary>
    public const string NONE_SIGN = "450100057";
    /// <summary>
    /// 隐私政策
    /// </summary>
    public const string PRIVACYPOLICY = "551000001";
    public const string PRIVACYPOLICY_CONTENT = "551000002";
    /// <summary>
    /// 用户协议
    /// </summary>
    public const string USERAGREEMENT = "552000001";
    public const string USERAGREEMENT_CONTENT = "552000002";
    /// <summary>
    /// 上午
    /// </summary>
    public const string AM = "700100122";
    /// <summary>
    /// 下午
    /// </summary>
    public const string PM = "700100123";
    /// <summary>
    /// 确定
    /// </summary>
    public const string CONFIRM = "350100039";
    public const string CONFIRM_BIND = "350100017";
    /// <summary>
    /// Literal text, where CONFIRM_BIND above holds a digit string.
    /// </summary>
    public const string BIND_FAILURE = "绑定失败请重试";

    #region 游戏输出的文案
    /// <summary>
    /// Strings in this region are mostly literal text shown as written. TipLanguage16,
    /// TipLanguage1601, TipLanguage36, TipLanguage39, TipLanguage45 and TipLanguage47 hold digit
    /// strings instead.
    /// </summary>
    public const string TipLanguage1 = "手机号有误";
    public const string TipLanguage2 = "验证码有误";
    public const string TipLanguage3 = "脑力值不足";
    /// <summary>
    /// The \n escape splits this text across two lines wherever it is displayed. The 24 hours is
    /// fixed in the text.
    /// </summary>
    public const string TipLanguage4 = "支付审核中\n请耐心等候。24小时内还未生效，请联系我们的客服。";
    public const string TipLanguage5 = "服务器维护中";
    /// <summary>
    /// Ends with = and has no placeholder, so a count can only be joined on after the sign by
    /// concatenation; string.Format would not insert it.
    /// </summary>
    public const string TipLanguage6 = "添加线数量剩余=";
    public const string TipLanguage7 = "服务器停机维护中，请稍后再试"; 
    public const string TipLanguage8 = "服务器连接异常，请稍后再试";
    public const string TipLanguage9 = "现在退出将视为认输，确定要认输吗？";
    /// <summary>
    /// string.Format(TipLanguage10, 3) gives 是否删除3个好友.
    /// </summary>
    public const string TipLanguage10 = "是否删除{0}个好友";
    public const string TipLanguage11 = "个人资料保存成功！";
    public const string TipLanguage12 = "你必须选择{0}个选项";
    /// <summary>
    /// TipLanguage12 and TipLanguage13 both take the option count as {0} and differ only by 至少.
    /// With 2, they give 你必须选择2个选项 and 你必须至少选择2个选项.
    /// </summary>
    public const string TipLanguage13 = "你必须至少选择{0}个选项";
    public const string TipLanguage14 = "密码不可包含汉字或空格";
    public const string TipLanguage15 = "已举报成功，多次举报将按一次处理";
    public const string TipLanguage16 = "461800040";
    public const string TipLanguage1601 = "461800030";
    public const string TipLanguage17 = "您已是体验会员";
    public const string TipLanguage18 = "消息删除失败！";
    public const string TipLanguage19 = "消息删除成功！";
    /// <summary>
    /// The 15 lives only in this text, as do the 200, 500 and 150 in TipLanguage25, TipLanguage42
    /// and TipLanguage43. This class holds no number that matches any of these limits.
    /// </summary>
    public const string TipLanguage20 = "签名不得超过15个字";
    public const string TipLanguage21 = "自动续费项目无需重复购买";
    public const string TipLanguage22 = "资源丢失，游戏加载失败！";
    public const string TipLanguage23 = "邮编输入有误";
    public const string TipLanguage24 = "部分资源下载失败，正在重试！";
    public const string TipLanguage25 = "字数请保持在200字符以内";
    public const string TipLanguage26 = "尚未完整解锁单一难度";
    public const string TipLanguage27 = "您已关闭训练提醒";
    public const string TipLanguage28 = "意见不能少于5个字哦~";
    public const string TipLanguage29 = "换绑成功！";
    public const string TipLanguage30 = "请选择您的生日";
    public const string TipLanguage31 = "保存成功";
    public const string TipLanguage32 = "保存失败";
    public const string TipLanguage33 = "无法购买";
    /// <summary>
    /// string.Format(TipLanguage34, 1200) gives 总脑力值：1200.
    /// </summary>
    public const string TipLanguage34 = "总脑力值：{0}";
    /// <summary>
    /// Shares its subject with TipLanguage8, a failed server connection, but the two are distinct
    /// strings with different wording.
    /// </summary>
    public const string TipLanguage35 = "服务器连接失败，请检查您的网络！";
    public const string TipLanguage36 = "461900270";
    public const string TipLanguage37 = "内容不可为空";
    public const string TipLanguage38 = "设置成功";
    public const string TipLanguage39 = "462900090";
    public const string TipLanguage40 = "解绑成功！";
    public const string TipLanguage41 = "绑定成功！";
    public const string TipLanguage42 = "字数请保持在500字符以内";
    public const string TipLanguage43 = "字数请保持在150字符以内";
    /// <summary>
    /// Differs from TipLanguage41 only by the trailing full-width exclamation mark.
    /// </summary>
    public const string TipLanguage44 = "绑定成功";
    public const string TipLanguage45 = "463000090";
    public const string TipLanguage46 = "注销成功";
    /// <summary>
    /// Last constant in the region. Like TipLanguage45, it is a digit string rather than text.
    /// </summary>
    public const string TipLanguage47 = "463000100";
    #endregion
}
