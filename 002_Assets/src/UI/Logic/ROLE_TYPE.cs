// 角色类型分界：大于 VIP 的是活动角色（服装图标在另一图集）
public enum ROLE_TYPE
{
	VIP = 6,
}
