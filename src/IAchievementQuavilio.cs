namespace Assets.Scritps.Quavilio.Achievement
{
    /// <summary>
    /// One achievement: Check compares its Tracker total with the target and reports completion,
    /// InitData/SaveData restore and store the claim flag, Claim returns the points.
    /// </summary>
    public interface IAchievementQuavilio
    {
        string name { get; set; }
        string idGoogle { get; set; }
        string description { get; set; }
        string imageName { get; set; }
        int point { get; set; }
        bool isComplete { get; set; }
        bool isClaimPoint { get; set; }
        void InitData();
        void SaveData();
        void Check();
        int Progress();
        int Claim();
    }
}
