public enum AccountType
{
	ANONYMOUS = 0,		//匿名
	REGISTERED = 1,		//已记录 QQ
	SINA_WEIBO = 2,		//微博
	QQ = 3,				//QQ
	QQ_WEIBO = 4,		//腾讯微博
	ND91 = 5,			//dy 91
    /// <summary>
    /// Values 6 to 10 are unused, and the TYPE members run from 11 to 20.
    /// </summary>
    TYPE1 = 11,			//触控
	TYPE2 = 12,      //触控
    TYPE3 = 13,      //触控
    TYPE4 = 14,      //触控
    TYPE5 = 15,      //触控
    TYPE6 = 16,      //触控
    TYPE7 = 17,      //触控
    TYPE8 = 18,      //触控
    TYPE9 = 19,      //触控
    TYPE10 = 20,      //触控
}
