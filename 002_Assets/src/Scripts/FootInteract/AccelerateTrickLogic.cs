/*
 * Serves as one shared, lazily created store of trick tuning tables: four dictionaries keyed by
 * trap type, for accelerate, decelerate, bounce and mud traps. Each table is built on the first
 * read of its property, and the same dictionary object is returned on every later read, so a
 * caller that edits an entry changes it for all readers. The DecelerateInfo and MudInfo rows match
 * the Init methods of DecelerateTrick and MudTrp, which copy one row onto a placed trap.
 */
using System.Collections.Generic;

public class TrickConfig
{
    /// <summary>
    /// Guards only the creation of the single instance; the table getters below take no lock.
    /// </summary>
    private static readonly object lockHelper = new object();

    private static TrickConfig instance;

    //静态类，根据返回Dic的key可以查询到相应的加速vlaue
    private IDictionary<AccelerateType, AccelerateInfo> accelerateTrickInfoMap = null;
    private IDictionary<DecelerateType, DecelerateInfo> decelerateTrickInfoMap = null;
    private IDictionary<BounceType, BounceInfo> bounceTrickInfoMap = null;
    private IDictionary<MudTrpType, MudInfo> mudTrickInfoMap = null;

    /// <summary>
    /// Private, so Instance is the only way to obtain an object.
    /// </summary>
    private TrickConfig()
    {
        //Do Nothing。
    }

    public static TrickConfig Instance
    {
        get
        {
            // The outer check skips the lock once the instance exists; the inner check stops a
            // second thread that also saw null from building another one.
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                        instance = new TrickConfig();
                }
            }
            return instance;
        }
        private set { }
    }

    public IDictionary<AccelerateType, AccelerateInfo> AccelerateTrickInfoMap
    {
        get
        {
            if (accelerateTrickInfoMap == null)
            {
                // Each row repeats its key as the info's first argument, so a looked-up value
                // still names its own type.
                accelerateTrickInfoMap = new Dictionary<AccelerateType, AccelerateInfo>() {
			        {AccelerateType.Accelerate1, new AccelerateInfo(AccelerateType.Accelerate1, 25f, 50f, 1f,0.8f)},
                    {AccelerateType.Accelerate2, new AccelerateInfo(AccelerateType.Accelerate2, 50f, 65f, 1f,1f)},
			        {AccelerateType.Accelerate3, new AccelerateInfo(AccelerateType.Accelerate3, 6f, 5f, 1f,0.5f)},
			        {AccelerateType.Accelerate4, new AccelerateInfo(AccelerateType.Accelerate4, 40f, 90f, 1f,1.6f)},
                    {AccelerateType.Accelerate5, new AccelerateInfo(AccelerateType.Accelerate5, 100f, 70f, 1f,1.2f)},
                    {AccelerateType.Accelerate6, new AccelerateInfo(AccelerateType.Accelerate6, 15f, 40f, 1f,0.6f)},
                    {AccelerateType.Accelerate7, new AccelerateInfo(AccelerateType.Accelerate7, 30f, 70f, 1f,1.2f)},
                    {AccelerateType.Accelerate8, new AccelerateInfo(AccelerateType.Accelerate8, 30f, 30f, 1f,1.2f)}
			        };
            }

            // Types with no row are simply absent; reading one through the indexer throws
            // KeyNotFoundException.
            return accelerateTrickInfoMap;
        }
        private set
        {
            accelerateTrickInfoMap = value;
        }
    }

    public IDictionary<DecelerateType, DecelerateInfo> DecelerateTrickInfoMap
    {
        get
        {
            if (decelerateTrickInfoMap == null)
            {
                // By DecelerateInfo's constructor the numbers are ZDistance, ZSpeed, SpeedFactor
                // and UVAnimSpeed; Decelerate2, for example, is 4, 5, 1 and -1. Every UV speed
                // here is negative, so DecelerateTrick's offset -Time.time * UVAnimSpeed grows
                // positive, e.g. by 1 per second for Decelerate2.
                decelerateTrickInfoMap = new Dictionary<DecelerateType, DecelerateInfo>() {
			        {DecelerateType.Decelerate1, new DecelerateInfo(DecelerateType.Decelerate1, 5f, 5f, 1f, -0.5f)},
                    {DecelerateType.Decelerate2, new DecelerateInfo(DecelerateType.Decelerate2, 4f, 5f, 1f, -1f)},
			        {DecelerateType.Decelerate3, new DecelerateInfo(DecelerateType.Decelerate3, 5f, 3f, 1f, -0.8f)},
			        {DecelerateType.Decelerate4, new DecelerateInfo(DecelerateType.Decelerate4, 40f, 90f, 1f, -1.6f)},
                    {DecelerateType.Decelerate5, new DecelerateInfo(DecelerateType.Decelerate5, 100f, 70f, 1f, -1.2f)}
			        };
            }

            return decelerateTrickInfoMap;
        }
        private set
        {
            decelerateTrickInfoMap = value;
        }
    }

    public IDictionary<BounceType, BounceInfo> BounceTrickInfoMap
    {
        get
        {
            if (bounceTrickInfoMap == null)
            {
                // Fourteen rows; the third number is 1 in each, and Bounce7 and Bounce8 are the
                // only rows whose first number is negative.
                bounceTrickInfoMap = new Dictionary<BounceType, BounceInfo>() {
			        {BounceType.Bounce1, new BounceInfo(BounceType.Bounce1, 20f, 6f, 1f)},
			        {BounceType.Bounce2, new BounceInfo(BounceType.Bounce2, 20f, 8f, 1f)},
			        {BounceType.Bounce3, new BounceInfo(BounceType.Bounce3, 40f, 5f, 1f)},
			        {BounceType.Bounce4, new BounceInfo(BounceType.Bounce4, 25f, 6f, 1f)},
			        {BounceType.Bounce5, new BounceInfo(BounceType.Bounce5, 10f, 3f, 1f)},
			        {BounceType.Bounce6, new BounceInfo(BounceType.Bounce6, 5f, 5.5f, 1f)},
			        {BounceType.Bounce7, new BounceInfo(BounceType.Bounce7, -10f, 4f, 1f)},
			        {BounceType.Bounce8, new BounceInfo(BounceType.Bounce8, -5f, 5.5f, 1f)},
			        {BounceType.Bounce9, new BounceInfo(BounceType.Bounce9, 3f, 4f, 1f)},
                    {BounceType.Bounce10, new BounceInfo(BounceType.Bounce10, 30f, 2f, 1f)},
                    {BounceType.Bounce11, new BounceInfo(BounceType.Bounce11, 40f, 8f, 1f)},
                    {BounceType.Bounce12, new BounceInfo(BounceType.Bounce12, 10f, 8f, 1f)},
                    {BounceType.Bounce13, new BounceInfo(BounceType.Bounce13, 15f, 3f, 1f)},
			        {BounceType.Bounce14, new BounceInfo(BounceType.Bounce14, 15f, 16f, 1f)}
			        };
            }

            return bounceTrickInfoMap;
        }
        private set
        {
            bounceTrickInfoMap = value;
        }
    }
    public IDictionary<MudTrpType, MudInfo> MudTrickInfoMap
    {
        get
        {
            if (mudTrickInfoMap == null)
            {
                // The int is CountFactor, which MudTrp.Init copies and MudTrpLogic.StartErase uses
                // as swipes needed per mud stage, so MudTrp1 clears in half the swipes of the
                // other four types.
                mudTrickInfoMap = new Dictionary<MudTrpType, MudInfo>() {
                {MudTrpType.MudTrp1, new MudInfo(MudTrpType.MudTrp1, 1)},
			    {MudTrpType.MudTrp2, new MudInfo(MudTrpType.MudTrp2, 2)},
                {MudTrpType.MudTrp3, new MudInfo(MudTrpType.MudTrp3, 2)},
                {MudTrpType.MudTrp4, new MudInfo(MudTrpType.MudTrp4, 2)},
                {MudTrpType.MudTrp5, new MudInfo(MudTrpType.MudTrp5, 2)}
                };
            }

            return mudTrickInfoMap;
        }
        private set
        {
            mudTrickInfoMap = value;
        }
    }
}
