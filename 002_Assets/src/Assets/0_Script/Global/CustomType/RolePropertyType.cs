/*
 * Lists the role property ids 0 to 4 as static fields, with the same reflection lookups between
 * name and id as the hero types but without caching.
 */
namespace GameLogicNew.RoleLogicNew
{
	public class RolePropertyType
	{
		/// <summary>
		/// HP has no initializer, so its id is 0.
		/// </summary>
		public static readonly int HP;//使用泡泡代替
		public static readonly int Attack = 1;
		public static readonly int ScoreBuff = 2;
		public static readonly int CoinBuff = 3;
		public static readonly int ScoreRatingTimes = 4;


		public static  int GetTypeByName( string _typeName )
		{
			System.Type type = typeof( RolePropertyType );
			System.Reflection.FieldInfo _type = type.GetField (_typeName);
			return (int)_type.GetValue (new RolePropertyType());
		}

		public static string GetNameByType(int _type)
		{
			System.Type type = typeof( RolePropertyType );
			System.Reflection.FieldInfo[] _typeLst = type.GetFields ();
			RolePropertyType property = new RolePropertyType ();

			// Scans the fields in order and returns the first whose value equals _type, or
			// string.Empty if none matches.
			for( int i = 0, max = _typeLst.Length; i < max; ++ i )
			{
				if( (int)_typeLst[i].GetValue( property ) == _type )
				{
					return _typeLst[i].Name;
				}
			}
			return string.Empty;
		}
	}
}
