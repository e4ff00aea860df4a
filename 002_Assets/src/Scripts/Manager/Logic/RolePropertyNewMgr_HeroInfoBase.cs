/*
 * Bundles a hero type with its saved progress and its config row; GetHeloInfoBase creates it and
 * fills both halves through the two setters.
 */
namespace GameLogicNew.RoleLogicNew
{
    public class HeroInfoBase
    {
        public int ThisRoleType;
        public RoleRunningInfoBase RoleRunningInfoObj;
        public NewRoleConfig NewRolePropertyConfigInfoObj;

        public HeroInfoBase(int _heroType)
        {
            ThisRoleType = _heroType;
        }
        public void SetRoleRunningInfo(RoleRunningInfoBase _roleRunningInfo)
        {
            RoleRunningInfoObj = _roleRunningInfo;
        }
        public void SetHeroConfigInfo(NewRoleConfig _RolePropertyConfigInfo)
        {
            NewRolePropertyConfigInfoObj = _RolePropertyConfigInfo;
        }
    }
}
