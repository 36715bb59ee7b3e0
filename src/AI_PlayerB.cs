using UnityEngine;

public class AI_PlayerB : MonoBehaviour
{
    public float maxStrategyDuration;      //strategyが作動し続ける時間の最大値

    float Wait_ToNextCage = 0;      //次のcageを発射するまで待つ時間
    bool  save;                     //貯蓄するかのチェック

    public  PlayerB_Control pbC;    //PlayerBにアタッチされているPlayerB_Controlのインスタンス

    //AI-Strategy
    float time_afterLastCreate = 0;                             //前回のcageを作ってからの時間
    float time_thisStrategySustain = 0;                         //今のstrategyを作動し続ける時間
    public  Transform Player;                                    //Player1のインスタンス


    void Start()
    {
        RandomStrategy();
    }

    void Update()
    {
        tryCreateCage();
    }



//////////AI-Strategy////////////////////////////////////////////////////////////////////////////////////////////////

    void tryCreateCage()
    {
        if (StrategySum())
        {
            //リセット
            time_afterLastCreate = 0;

            //cageを作成、発射
            pbC.AI_Click(RandomPosition());
        }
    }

    /// <summary>
    /// The checks run in priority order. An empty stock never fires, a full stock always fires
    /// and ends the saving, saving holds otherwise, and only then does the wait timer decide, so
    /// the rest of a saved stock follows at the strategy's wait.
    /// </summary>
    bool StrategySum()  //戦略を処理して、cageを作るかどうかを返す
    {
        // Both timers advance every frame before any early return, so the strategy switch happens
        // even while no cage is available.
        time_afterLastCreate += Time.deltaTime;
        time_thisStrategySustain += Time.deltaTime;

        //制限時間を超えたら戦略を変える
        if(time_thisStrategySustain > maxStrategyDuration)
        {
            // Resets the sustain timer and picks new wait/save values. time_afterLastCreate is
            // kept, so a shorter new wait can fire at once.
            RandomStrategy();
        }
        

        //cageの現在の数を受け取る
        int cageNow = pbC.get_cageCountNow();

        //cageの最大数を受け取る
        int cageMax = pbC.get_cageCountMax();


        //cageが１もない場合は何もしない
        if(cageNow == 0)
        {
            return false;
        }

        //cageの数が最大なら、今すぐ発射する
        if (cageNow == cageMax)
        {
            save = false;
            return true;
        }
    
        //貯蓄
        if(save == true)
        {
            return false;
        }


        if(time_afterLastCreate >= Wait_ToNextCage)
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Returns a screen-space point. y is between pbC.yBorder and 2240; x is the player's screen x
    /// or anywhere in 40..1040.
    /// </summary>
    Vector2 RandomPosition()
    {
        Vector2 random = new Vector2(0, 0);

        //72%はPlayerに近い位置に出す
        if(Random.Range(0, 101) > 28)
        {
            random.y = Random.Range(pbC.yBorder, 2240f);
            random.x = Camera.main.WorldToScreenPoint(Player.position).x;
        }else{
            random.y =  Random.Range(pbC.yBorder, 2240f);
            random.x =  Random.Range(40f, 1040f);
        }

        return random;
    }

    void RandomStrategy()
    {
        time_thisStrategySustain = 0;

        //戦略作成
        switch (Random.Range(1, 4)) 
        {
            case 1:
                Strategy_OneByOne();
                break;
            case 2:
                Strategy_random();
                break;
            case 3:
                Strategy_save();
                break;
            default:
                RandomStrategy();
                break;
        }

    }

    //1つずつ
    void Strategy_OneByOne()
    {
        Wait_ToNextCage = Random.Range(0.42f, 1.2f);    //ちょうど時間切れの時に出来上がるのが理想
        save = false;
    }

    //ランダム生成(0.3秒)
    void Strategy_random()
    {
        // The upper bound follows pbC.ChargingCost, so this strategy's pace scales with the charge
        // cost.
        Wait_ToNextCage = Random.Range(0.3f, pbC.ChargingCost);
        save = false;
    }

    //たくさん用意して一気に
    void Strategy_save()
    {
        // Under save, this wait is only used after a full stock forces a launch; then cages keep
        // firing while stock remains.
        Wait_ToNextCage = Random.Range(0.42f, 0.9f);
        save = true;
    }

}
