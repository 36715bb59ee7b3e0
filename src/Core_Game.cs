/*
 * Runs each round of the game from game over to restart. On game over it freezes every object
 * tagged Cage and the pony's body, and raises pause flags on both player controllers and the line.
 * It then shows either the shared result panel or, in mode 3, a score panel filled with text
 * chosen by the height reached. RestartGame sets up components for the current mode and plays a
 * transition. Half a second later, resetGame hides the panels, removes all cages, restores the
 * camera and line, reinitialises the player and cage spawner, and clears the pause flag. The
 * private pause field is the gate the methods share: gameOver does nothing from pauseGame until
 * the last line of resetGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs an AI_PlayerB component on the same GameObject, because RestartGame switches it on and off
/// through gameObject.GetComponent. LineFunc and the panel components are fetched with GetComponent
/// each time they are needed rather than cached in fields.
/// </summary>
public class Core_Game : MonoBehaviour
{
    /// <summary>
    /// Set to true by pauseGame and set back to false only at the very end of resetGame. While it
    /// is true, any further gameOver call returns immediately.
    /// </summary>
    private bool pause=false;

    /// <summary>
    /// Only compared against "cn" and "en". With any other value, infiniteText leaves both of its
    /// strings null, and gameOver skips the text-size call.
    /// </summary>
    public string language = "cn";

    //玩家左右两方对象。
    public PlayerB_Control pbC;public PlayerControl paC;

    //控制相关
    public int mode=1;//1播放器,2人-人,3人-AI.

    //UI控制相关
    public Transform UI_MiddleLayer;

    /// <summary>
    /// Parent for each restart transition instance created in RestartGame.
    /// </summary>
    public Transform UI_TopLayer;
    /// <summary>
    /// Spawned under UI_TopLayer on every restart. This class never destroys the instance it
    /// creates.
    /// </summary>
    public GameObject transAnim_restart;

    /// <summary>
    /// The result panel for both winners in modes 1 and 2. gameOver resets or flips its rotation,
    /// depending on the winner, instead of using a second panel.
    /// </summary>
    public GameObject gameOver_normal;
    /// <summary>
    /// Result panel for mode 3. It must carry a UI_infinite component, because gameOver fetches it
    /// to pass in the score, the text and the sizes.
    /// </summary>
    public GameObject gameOver_infinite;
    /// <summary>
    /// resetGame hides this on every restart, and nothing in this class shows it again.
    /// </summary>
    public GameObject StartMenu;
    /// <summary>
    /// resetGame shows this on every restart, in every mode.
    /// </summary>
    public GameObject ControllerUI;
    
    /// <summary>
    /// RestartGame makes this active in modes 1 and 2 and inactive in mode 3.
    /// </summary>
    public GameObject FruitObj;
    /// <summary>
    /// Active only in mode 3. Its LineFunc supplies the final height used as the mode 3 score, and
    /// it is paused and reinitialised from this class.
    /// </summary>
    public GameObject LineObj;
    /// <summary>
    /// Public so other scripts can read it, but hidden from the Inspector. This class writes it
    /// once in Start and never reads it.
    /// </summary>
    [HideInInspector]
    public Vector3 line_startPos;

    /// <summary>
    /// Its position is cached in Start and written back on every reset.
    /// </summary>
    [SerializeField]
    private Camera mainCamera;
    /// <summary>
    /// resetGame enables this only in mode 3 and disables it in the other modes.
    /// </summary>
    [SerializeField]
    private GameObject CameraFuncZone;
    /// <summary>
    /// Toggled together with CameraFuncZone, so the two are always in the same state after a reset.
    /// </summary>
    [SerializeField]
    private GameObject BG_Infinite;

    /// <summary>
    /// Written only in Start, so every reset returns the camera to the same starting position.
    /// </summary>
    private Vector3 CameraStartPos;     //初始化相机Pos

    /// <summary>
    /// Prefab created under UI_MiddleLayer on each mode 3 reset. It must have a mode3_Tips_Func
    /// component, because resetGame assigns its c_g field.
    /// </summary>
    [SerializeField]
    private GameObject mode3_Tips_Obj;

    // Start is called before the first frame update
    void Start()
    {
        // Cached here, before any round has run, because resetGame copies this value back. A reset
        // that ran before Start would restore the default Vector3 instead.
        CameraStartPos = mainCamera.transform.position;
        // Captured for other scripts. resetGame restores the line through LineFunc.InitialData,
        // not through this value.
        line_startPos = LineObj.transform.position;
        // Asks Unity for up to 120 frames per second. This is a target rather than a guarantee,
        // and the platform's vsync settings can override it.
        Application.targetFrameRate = 120;
    }


    //先暂时这么操作了，设置一个先判断是哪边赢的循环及颜色关系确定，再统一调用同一Panel。
    public void gameOver(string winner)
    {
        // The pause check makes gameOver take effect once per round. The first call runs
        // pauseGame, which sets pause, so any later report before resetGame finishes is dropped.
        if(pause)return;pauseGame();
        // In mode 3 the winner argument is never read, and the outcome depends only on the height
        // the line reports.
        if(mode==3){
            gameOver_infinite.SetActive(true);  
            // Read after pauseGame has set the line's own pause flag on the line above.
            float sc = LineObj.GetComponent<LineFunc>().finalHeight();
            // The UI_infinite component must be on the panel object itself, not on one of its
            // children.
            UI_infinite c = gameOver_infinite.GetComponent<UI_infinite>(); 
            c.setScore(sc);
            //String[]之前的换行方式是\n，加\h则会在对话框内居中显示...
            string[] t_arr = infiniteText( sc );
            // Receives the two strings from infiniteText: index 0 is the stage title and index 1
            // is the body.
            c.setDescription( t_arr );
            // Only English gets the explicit sizes 32 and 36 here. For other languages the panel
            // keeps whatever sizes it already has.
            if(language=="en"){c.setTextSize(32,36);}
        }else if(winner == "Pony"){
            //小马赢了！
            gameOver_normal.SetActive(true);
            // Resetting the rotation is required because the Cage branch rotates this same panel.
            // Without it, a Pony win after a Cage win would show the panel upside down.
            gameOver_normal.transform.localRotation = Quaternion.identity;
        }else if(winner=="Cage"){
            //平方野索！
            gameOver_normal.SetActive(true);
            // A 180-degree turn about the z axis flips the shared panel upside down for this
            // winner. The else branch below shows no panel at all.
            gameOver_normal.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
        }else{
            //本应该什么都不会发生
            print("平局~");
        }
    }

    /// <summary>
    /// Stops the round's physics. Every active Cage keeps its Rigidbody2D but loses its velocity
    /// and gravity, and the pony's body is also made Static. The method then raises the pause flags
    /// on this class, both controllers and the line. Unlike gameOver, it has no pause guard of its
    /// own, so calling it twice has the same effect as calling it once.
    /// </summary>
    public void pauseGame(){
        // FindGameObjectsWithTag returns only active objects, so inactive cages are neither frozen
        // here nor destroyed in resetGame.
        GameObject[] Cages = GameObject.FindGameObjectsWithTag("Cage");
        foreach (var cage in Cages){
            Rigidbody2D cage_rigidbody = cage.GetComponent<Rigidbody2D>();
            // Zeroing the velocity alone would let gravity accelerate the cages again on the next
            // physics step, so gravityScale is cleared as well.
            cage_rigidbody.velocity = new Vector2(0,0);
            cage_rigidbody.gravityScale =0;
        }
        // The pony is reached through paC, so its Rigidbody2D must sit on the same GameObject as
        // PlayerControl.
        GameObject pony = paC.gameObject;
        Rigidbody2D p_rigidbody = pony.GetComponent<Rigidbody2D>();
        p_rigidbody.velocity = new Vector2(0,0);
        p_rigidbody.gravityScale = 0 ;
        // A Static body neither moves from forces nor gets pushed by collisions, so falling or
        // sliding cages cannot shift the pony after game over.
        p_rigidbody.bodyType = RigidbodyType2D.Static;
        //硬编码了
        pause = true;
        // Each controller and the line keeps its own pause flag. resetGame clears only this
        // class's flag, and in this file freezeGame is the only other method that writes the
        // controllers' flags.
        paC.pause = true;
        pbC.pause=true;
        LineObj.GetComponent<LineFunc>().pause = true;
    }

    /// <summary>
    /// Sets only the two player controllers' pause flags. It leaves the core pause flag and the
    /// line alone, so gameOver still works while the players are frozen. resetGame calls it with
    /// true in mode 3, and the tips object receives a reference to this instance.
    /// </summary>
    public void freezeGame(bool toFreeze){
        paC.pause = toFreeze;
        pbC.pause = toFreeze;
    }

    /// <summary>
    /// Applies the mode settings at once, starts the transition, then defers the actual reset. mode
    /// must be set before the call. A value outside 1 to 3 changes no components but still plays
    /// the transition and resets.
    /// </summary>
    public void RestartGame(){
        // Each case sets the same four things: the Button on the PlayerB_Control object, the
        // AI_PlayerB component, which of FruitObj and LineObj is active, and paC.JumpAbility.
        switch (mode)
        {
            // Mode 1: the second player's Button is off and AI_PlayerB is on, with fruit active,
            // no line and JumpAbility 0.
            case 1:
                pbC.gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
                gameObject.GetComponent<AI_PlayerB>().enabled = true;
                
                FruitObj.SetActive(true);
                LineObj.SetActive(false);

                paC.JumpAbility=0;
                break;
            // Mode 2 is the mirror of mode 1 for the second player: its Button is enabled and
            // AI_PlayerB is switched off.
            case 2:
                pbC.gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
                gameObject.GetComponent<AI_PlayerB>().enabled = false;
                
                FruitObj.SetActive(true);
                LineObj.SetActive(false);
                
                paC.JumpAbility=0;
                break;
            // Mode 3 keeps the Button and AI settings of mode 1, swaps the fruit for the line, and
            // sets JumpAbility to 1 instead of 0.
            case 3:
                pbC.gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
                gameObject.GetComponent<AI_PlayerB>().enabled = true;

                FruitObj.SetActive(false);
                LineObj.SetActive(true);
                
                paC.JumpAbility=1;
                break;
            // Leaves every component as it was.
            default:
                break;
        }

        // With worldPositionStays set to false, the instance takes UI_TopLayer's local space, so
        // the prefab's own layout values apply relative to that layer. The Invoke below finds
        // resetGame by its name string, so renaming the method means updating that string too.
        Instantiate(transAnim_restart, UI_TopLayer, false);

        //GameOver界面得先存活到转场动画开始
        Invoke("resetGame",0.5f);
    }

    /// <summary>
    /// Rebuilds the round and is reached only through the delayed Invoke in RestartGame. The order
    /// matters. Panels are hidden first, cages are destroyed before the spawner is reinitialised,
    /// and pause is cleared last, so no gameOver can act on a half-reset scene.
    /// </summary>
    private void resetGame(){
        // Hides both result panels and the start menu together, whichever one was showing.
        gameOver_normal.SetActive(false);gameOver_infinite.SetActive(false);StartMenu.SetActive(false);                //面板隐藏
        ControllerUI.SetActive(true);
        // Destroy takes effect at the end of the frame, so the old cages still exist while the
        // rest of this method runs, including initialCage.
        GameObject [] Cages = GameObject.FindGameObjectsWithTag("Cage");                //笼子清除
        foreach (var cage in Cages){Destroy(cage);}

        // Copies back the position cached in Start, undoing any camera movement from the last
        // round.
        mainCamera.transform.position = CameraStartPos;             //相机视角复原

        LineObj.GetComponent<LineFunc>().InitialData();             //线挪了回去，并且停了
        paC.initialPlayer();                                        //角色数据复原

        // Reads mode now, half a second after RestartGame read it. A mode change in between would
        // leave the two methods set up for different modes.
        if(mode==3){
            // The camera zone and the infinite background are switched on only for mode 3.
            CameraFuncZone.SetActive(true);
            BG_Infinite.SetActive(true);                            
            // This mode uses 0.8 and 0.3, while the other modes use 1 and 1. What the two values
            // do is up to PlayerB_Control.initialCage.
            pbC.initialCage(0.8f,0.3f);                             //人-AI的生成频率

            //加载基础信息界面
            GameObject tit_obj=Instantiate(mode3_Tips_Obj, UI_MiddleLayer.transform);
            // Gives the tips object this instance, so it can reach freezeGame and the other public
            // members. The players are frozen right after this, while the core pause flag is still
            // cleared at the end.
            tit_obj.GetComponent<mode3_Tips_Func>().c_g=this;

            //暂停
            freezeGame(true);
        }
        else{
            // Switches off the mode 3 camera zone and background, in case the previous round used
            // them.
            CameraFuncZone.SetActive(false);
            BG_Infinite.SetActive(false);   
            // Neither controller's pause flag is written in this branch.
            pbC.initialCage(1,1);       
        }
        // Clearing this last reopens gameOver for the new round.
        pause = false;
    }

    /// <summary>
    /// Both setters pass the ratio straight to PlayerB_Control, with no range check in this class.
    /// </summary>
    public void setChargeSpeed(float ratio){
        pbC.setChargeSpeed(ratio);
    }
    public void setFallingSpeed(float ratio){
        pbC.setFallingSpeed(ratio);
    }

    //infinite模式下所使用的文本设计，仅适用于该模式，否则会导致报错
    private string[] infiniteText(float  score){
        // Fills index 0 with a numbered stage title and index 1 with a body whose lines are split
        // by \n. The checks run in ascending order, so each branch covers scores from the previous
        // bound up to, but not including, its own. For example, 15.4 fails the tests at 0.9, 3, 7
        // and 12 and lands in stage 4, below 18. A score of exactly 3 goes to stage 2, because 3 <
        // 3 is false. Anything from 220 up falls through to stage 17.
        string[] Array = new string[2];
        // Scores below 0.9 form stage 0. This is the only stage whose text does not depend on
        // paC.CharacterType.
        if( score<0.9f ){
            //持续0格，未进入游戏
            if(language=="cn"){                    
                // The language test comes after the score test, so an unrecognised language passes
                // the score branch but fills neither entry.
                Array[0]="0:跳...跳啊......为什么不跳！";
                Array[1]="嘿嘿...哎哈哈哈，游戏来喽~\n哎？这这游戏都开始了，怎么还不跳啊？\n嗨咻咻，玩家大人，你这人就喜欢开玩笑，快玩吧，我不打扰。\n这玩游戏，多是一件美事啊。\n跳...快跳啊......为什么不跳！\n %！&*？！...都不跳是吧？不跳，也白想通关！";
            }else if(language=="en"){
                Array[0]="0: Jump... Jumping... Why aren't you jumping!";
                Array[1]="Hehe... hey haha, the game is here~\nHuh? The game has started, why aren't you jumping yet?\nHi-yo, my dear player, you love to joke around. Play on, I won't disturb.\nPlaying games is such a beautiful thing.\nJump... Jump quickly... Why aren't you jumping! \n%!&*?!. You're not jumping, right? If you don't jump, you won't finish the level!";
            }
        }else if(score < 3f){
            //进入游戏后的第一个2格
            if(paC.CharacterType==0){
                // Stage 1, scores from 0.9 up to 3: the text for CharacterType 0.
                if(language=="cn"){                    
                    Array[0]="1:再加把劲";
                    Array[1]="“小傻瓜，谁告诉你只有独角兽才能使用魔法？”\nPinkie Pie笑嘻嘻地对你说。\n \n你看了看自己柔软的蹄子，似懂非懂。\n或许需要再努力一下...？\n（空中再次按下跳跃键，可以进行二段跳）";
                }else if(language=="en"){
                    Array[0]="1: Put in more effort";
                    Array[1]="\"Silly, who told you that only unicorns can use magic ? \"\nPinkie Pie said to you with a smile.\n \nYou looked at your soft hooves, somewhat understanding.\nPerhaps you need to try harder...?\n(Press the jump key again in midair to perform a double jump)";
                }
            }
            else{
                // Any CharacterType other than 0 takes this alternative text, and the same split
                // holds in every later stage.
                if(language=="cn"){                    
                    Array[0]="1:兴奋过头";
                    Array[1]="“哇——哦，天上掉下来好多嘎吱嘎吱~~☆▽☆”\n“好耶！我可以跳去云中城啦！！”\n“如果我悄悄把一整~~筐云朵扣在熟睡的Rainbow Dash身上，她一定猜不出是我干的。”\n“哈！我还可以带一些她最爱吃的曲奇，还有松饼...以及...小蛋糕！还有还有......”\n你兴奋过头了，甚至忘了自己是一只神奇的陆马。\n（空中再次按下跳跃键，可以进行二段跳）";
                }else if(language=="en"){
                    Array[0]="1: Overexcited";
                    Array[1]="\"Wow! Oh, so many crunchy crunchy things falling from the sky~~☆▽☆\"\n\"Yay! I can jump to Cloudsdale now!!\"\n\"If I quietly put a whole basket of clouds on sleeping Rainbow Dash, she'll never guess it was me.\"\n\"Haha! I can also bring some of her favorite cookies, and muffins... and cupcakes!And also...\"\nYou got too excited, forgetting that you're a magical earth pony.\n(Press the jump key again in midair to perform a double jump)";
                }
            }
        }else if(score < 7f){
            //探索2-6格
            if(paC.CharacterType==0){
                // Stage 2, scores from 3 up to 7.
                if(language=="cn"){                    
                    Array[0]="2:一种新的摘苹果方式~";
                    Array[1]="你发现了一种新的摘苹果方式——跳上树慢慢摘。\n在此之前，所有的陆马都使用后蹄来踢果树，不得不说，这对树根有着很大的损伤......\n你兴奋地告诉其它陆马:“跳上去一个个摘就好啦！”\n但大家还是更接受苹果家族的传统。\n或许，你可以试着跳得更高，发现更有意义的事情？";
                }else if(language=="en"){
                    Array[0]="2: A new way of picking apples~";
                    Array[1]="You've discovered a new way of picking apples - jumping onto the tree and picking them one by one.\nBefore this, all earth ponies used their hind hooves to kick the tree, which caused great damage to the roots...\nExcitedly, you told other earth ponies, \"Just jump up and pick them one by one!\"\nBut everyone still prefers the traditional way of the Apple family.\nPerhaps you can try to jump higher and discover more meaningful things?";
                }
            }else{
                // The Chinese title matches the CharacterType 0 title above and only the body
                // differs, while the English titles are worded differently.
                if(language=="cn"){                    
                    Array[0]="2:一种新的摘苹果方式~";
                    Array[1]="你发现了一种新的摘苹果方式——跳上树慢慢摘。\n在此之前，所有的陆马都使用后蹄来踢果树，不得不说，这对树根有着很大的损伤......\n你兴奋地告诉其它陆马:“跳上去一个个摘就好啦！”\n其他小马开心地接受了。\n \n不久之后，还出现了“微笑着叼下苹果可以传递快乐”的传言。\n但这样摘实在太慢了，所以苹果家族还是选择踢树。";
                }else if(language=="en"){
                    Array[0]="2: A New Way to Pick Apples~";
                    Array[1]="You discovered a new way to pick apples - jump on the tree and pick slowly.\nBefore this, all the earth ponies used their hind hooves to kick the trees, which caused great damage to the roots...You excitedly told the other earth ponies: \"Just jump up and pick them one by one!\"\nThe other ponies happily accepted.\nShortly after, there were rumors that \"smiling and biting the apple can bring happiness\".\nBut it was too slow to pick apples this way, so the Apple family still chose to kick the trees.";
                }
            }
        }else if(score < 12f){
            //尝试了…还是跳不齐
            if(paC.CharacterType==0){
                // Stage 3, scores from 7 up to 12. Both languages use the same title for
                // CharacterType 0.
                if(language=="cn"){  
                    Array[0]="3:Blank-Blank";
                    Array[1]="可爱军团目睹了你此次失败。\n她们围住你，关心地问东问西，并告诉你不要放弃，你一定能找到属于你的可爱标记。\n你这才回过神来，原来周围小马满脸疑惑地看着你是因为这个。\n“好吧，又多了件麻烦事。”\n \n可爱军团仍在帮你出主意，呃...不如先避避风头？";
                }else if(language=="en"){
                    Array[0]="3:Blank-Blank";
                    Array[1]="The cutie mark Crusaders witnessed your failure.\nThey surrounded you, asking all kinds of questions and telling you not to give up, saying that you will definitely find your own cutie mark.\nOnly then did you come back to your senses, realizing that the other ponies were looking at you with puzzled expressions.\n\"Well, another problem to deal with.\"\nThe cutie mark Crusaders are still helping you with ideas...maybe it's best to lay low for a while?";
                }
            }else{
                // Titles here differ from the CharacterType 0 branch in both languages.
                if(language=="cn"){  
                    Array[0]="3:小小的失败";
                    Array[1]="可爱军团目睹了你此次失败。\nApple Bloom十分担心地问你有没有伤到。\n“噢拜托，那可是Pinkie Pie。”Sweetie Belle说到。\nScootaloo非常兴奋:“哇哦！！带上我再来一次好不好？我也想去到那么高！”\n \n你的脑袋有点点晕，但看到周围的小马都围了过来，你突然很想来一次超级-大-成功，说不定这样能为大家带来快乐。";
                }else if(language=="en"){
                    Array[0]="3:A Little Failure";
                    Array[1]="The Cutie Mark Crusaders witnessed your little failure.\nApple Bloom asked you worriedly if you were hurt.\n\"Oh, come on, that's Pinkie Pie,\" Sweetie Belle said.\nScootaloo was very excited: \"Wow!! Can you take me with you next time? I want to go that high too!\"\n \nYour head is a little dizzy, but seeing the ponies around you gathered, you suddenly want to make a super-big-success, maybe it could bring happiness to everyone.";
                }            
            }
        }else if(score < 18f){
            //第一个出现重大事件即出现北风的高度
            if(paC.CharacterType==0){
                // Stage 4, scores from 12 up to 18.
                if(language=="cn"){                    
                    Array[0]="4:微风拂面";
                    Array[1]="这个高度经常有微风吹过。\n你开始担心，风会不会把筐子吹飞...这太危险了。\n突然，你意识到你现在是一只小马、一只柔软的小马。\n“呃...如果我掉了下来，会十分“动画”地黏在地上...还是弹起来？ \n你不太确定，但也不敢尝试。";
                }else if(language=="en"){
                    Array[0]="4:Breeze on the Face";
                    Array[1]="There is often a breeze at this height.\nYou start to worry if the wind will blow the basket away...it's too dangerous.\nSuddenly, you realize that you are now a pony, a soft little pony.\n\"Uh...if I fall down, will I stick to the ground \"cartoonishly\" or bounce back ? \"\nYou're not quite sure, but you're also afraid to try.";
                }
            }else{
                // Both languages share one title for this branch.
                if(language=="cn"){                    
                    Array[0]="4:Pinkie Sense";
                    Array[1]="这个高度经常有微风吹过。\n你毫不担心，你很清楚这些筐子不会被吹飞。\n但下一秒，你开始疑惑自己为什么会知道这些。\nPinkie Pie:“噢......原来如此”\n... ... \n[你]却不知道Pinkie Pie此时在想些什么。";
                }else if(language=="en"){
                    Array[0]="4:Pinkie Sense";
                    Array[1]="There is often a breeze at this height.\nYou have no worries, you know that these baskets will not be blown away.\nBut the next second, you begin to wonder why you know this.\nPinkie Pie: 'Oh...I see'\n... ...\n[You] have no idea what Pinkie Pie is thinking at this moment.";
                }
            }
        }else if(score < 25f){
            //探索第二个7格；飞马起飞的高度
            if(paC.CharacterType==0){
                // Stage 5, scores from 18 up to 25.
                if(language=="cn"){                    
                    Array[0]="5:天呐！快看！";
                    Array[1]="很少见到能有陆马来到这个高度，\n但这里却是云中城的飞马飞下来时开始减速的高度。\n因此，时不时有高速飞过的飞马被你吓一跳，在转头看你的时候又撞上了树或云。\n \n就在刚刚，两只并肩飞的飞马被你惊到，一齐撞上了一朵乌云，大雨随即到来。 \n你有些惭愧。";
                }else if(language=="en"){
                    Array[0]="5:Oh my gosh! Look!";
                    Array[1]="Land ponies are rarely seen at this height,\nbut this is where the pegasi in Cloudsdale begin to slow down as they fly down.\nAs a result, you are occasionally startled by high-speed flying pegasi, who turn their heads to look at you and then collide with trees or clouds.\n \nJust now, two pegasi flying side by side were startled by you and collided with a dark cloud, bringing rain. \nYou feel a bit embarrassed.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="5:哈喽！";
                    Array[1]="很少见到能有陆马来到这个高度，\n但这里却是云中城的飞马飞下来时开始减速的高度。\n飞过的飞马都和你打招呼，没有谁对你的出现感到意外。\n你从这些朋友的口中听说了许多云中城的趣事，\n你很开心。";
                }else if(language=="en"){
                    Array[0]="5:Hello there!";
                    Array[1]="It's rare to see a land pony at this altitude,\nbut this is the height where the Pegasus ponies in Cloudsdale start to slow down their flight.\nThe flying ponies all greet you as they pass by, and no one seems surprised by your presence.\nYou hear many interesting stories about life in Cloudsdale from these friends,\nand you're quite happy.";
                }
            }
        }else if(score < 36f){
            //探索第三个7格至12格；天气晴朗好晒太阳的高度。
            //没有北风吹过
            if(paC.CharacterType==0){
                // Stage 6, scores from 25 up to 36.
                if(language=="cn"){                    
                    Array[0]="6:日光浴...不属于你";
                    Array[1]="这里阳光正好，非常适合日光浴。\n你很想躺在一朵云上美美地睡一觉。\n但你又想起来，你是一只陆马，云朵并不能将你托起。\n“呜呜，突然好羡慕Rainbow Dash。”\n你有点委屈，但还不至于哭出来。";
                }else if(language=="en"){
                    Array[0]="6:Sunbathing...Not for You";
                    Array[1]="The sunlight here is just right, perfect for sunbathing.\nYou really want to lie down on a cloud and take a nap.\nBut then you remember that you're a land pony and clouds can't support you.\n“Sigh, I suddenly envy Rainbow Dash.”\nYou feel a little sad, but not enough to cry.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="6:想象中的日光浴派对";
                    Array[1]="这里阳光正好，非常适合日光浴。\n“哇—哦—，如果我是一只飞马该多好，我可以在这里开一个日光浴派对。我可以和朋友一起躺在云朵上吃彩虹味的曲奇...噢...等等！彩虹好像是辣的！那还是巧克力曲奇吧！(流口水)”\n\n想到这里，你很期待有一天独角兽学院的教授们能够找到让陆马踩在云上的魔法。";
                }else if(language=="en"){
                    Array[0]="6:Imagined Sunbathing Party";
                    Array[1]="The sun is shining brightly here, making it perfect for sunbathing.\n\"Wow, if only I were a pegasus, I could host a sunbathing party here. I could lie on a cloud with my friends and eat rainbow-flavored cookies... Oh... wait! Rainbow flavor might be spicy! Then it's chocolate cookies instead! (drooling)\"\n\nThinking of this, you look forward to the day when the professors at the School of Unicorn Magic can find a magic that allows a land horse to step on clouds.";
                }
            }
        }else if(score < 50f){
            // Stage 7, scores from 36 up to 50. Each language gives both character types the same
            // title, and only the bodies differ.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="7:何去何从";
                    Array[1]="你开始怀疑为什么自己要一直向上跳。\n好像是...想知道上面有些什么。\n不知为何，你就是很想上去看看。\n“哇！来不及想了，又有筐子落下来了！”";
                }else if(language=="en"){
                    Array[0]="7:Which way to go?";
                    Array[1]="You begin to wonder why you keep jumping up.\nMaybe...to see what's up there.\nFor some reason, you just really want to see it.\n\"Wow! No time to think, another basket is falling!\"";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="7:何去何从";
                    Array[1]="你突然想起来，云中城并不在这个位置的上方。\n“噢...这样的话我就没法去找Rainbow Dash了...呜...”\n你有点沮丧\n“噢噢！但我或许可以去月亮上找Luna公主！” \n但你又想起，Luna公主早就从月亮上下来了。\n你有点伤心。";
                }else if(language=="en"){
                    Array[0]="7:Which way to go?";
                    Array[1]="You suddenly remember that Cloudsdale is not directly above your current location.\n\"Oh...in that case, I won't be able to find Rainbow Dash...aww...\"\nYou feel a little disheartened.\n\"Oh wait!But maybe I can go to the moon and find Princess Luna!\"\nBut then you remember that Princess Luna has long since come down from the moon.\nYou feel a little sad.";
                }
            }
        }else if(score < 65f){
            // Stage 8, scores from 50 up to 65.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="8:与风为伴";
                    Array[1]="周围的风越来越大，飞马的身影也逐渐变少了。\n你感到有些寂寞，不过也无所谓，毕竟你早已习惯如此。\n\n嗯...但是嘛，\n倘若真有哪只小马愿意与你一起跳筐子，那也是挺好的。\n“噢不不不，我才没有那么...那么矫情...哼...”";
                }else if(language=="en"){
                    Array[0]="8:With the Wind";
                    Array[1]="The wind around you is getting stronger, and the silhouette of the flying ponies is getting less visible.\nYou feel a little lonely, but it doesn't matter, because you're used to it.\n\nWell...but,\nIf there is any pony who wants to jump the basket with you, that would be nice.\nOh no no no, I'm not that...that sentimental...hmph...";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="8:咬住！";
                    Array[1]="周围的风越来越大，飞马的身影也逐渐变少了。\n你感到有一点...一点点...寂寞...\n\n你突然想像Apple Jack一样跳起来咬住某只飞马的尾巴， \n然后将她拽下来好好唠一唠。\n最好还是彩虹色鬃毛的飞马，没准彩虹色的鬃毛会像彩虹一样辣辣的呢？";
                }else if(language=="en"){
                    Array[0]="8: Bite it!";
                    Array[1]="The wind around you is getting stronger and the figures of the flying ponies are becoming fewer.\nYou feel a bit... a bit lonely...\n\nSuddenly, you have the urge to be like Apple Jack, jump up and bite the tail of a certain flying pony, \nthen pull her down for a good chat.\nPreferably a flying pony with rainbow-colored mane. Maybe the rainbow-colored mane is spicy like a rainbow?";
                }
            }
        }else if(score < 82f){    
            // Stage 9, scores from 65 up to 82.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="9:垂涎欲滴";
                    Array[1]="你逐渐发现，这个位置很不巧，\n这里的天空上恰好没有彩虹，你只能依稀地看到远处天空上的彩虹。\n\n“听说这里的彩虹是辣的，好想试一下。”\n“嗯...不过既然是辣的，为什么它没有成为一种香料呢？”\n你半信半疑地看着远处的彩虹，然后被筐子扣中了。";
                }else if(language=="en"){
                    Array[0]="9: Drooling";
                    Array[1]="You gradually realize that this location is unfortunate,\nthe sky here happens to be devoid of rainbows, and you can only vaguely see rainbows in the distance sky.\n\n\"I heard that the rainbows here are spicy, I really want to try it.\"\n\"Hmm...but since it's spicy, why hasn't it become a spice ? \"\nYou look at the distant rainbow with some skepticism, then get hit by a basket.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="9:____竟是我自己";
                    Array[1]="你逐渐发现，这个位置很不巧，\n这里的天空上恰好没有彩虹，你只能依稀地看到远处天空上的彩虹。\n\n“要是天上突然出现了一道彩虹，会不会辣到路过的小鸟呀” \n想到这里，你咯咯地笑了起来......\n然后被筐子扣中了。\n路过的小鸟看到你被扣中了，咯咯地笑了起来。";
                }else if(language=="en"){
                    Array[0]="9:It's Me After All";
                    Array[1]="You gradually realize that this location is unfortunately\nnot where the rainbow is. You can only vaguely see it in the far-off sky.\n\n\"I wonder if a passing bird would be burned by the spicy rainbow if it suddenly appeared in the sky.\"\nYou chuckle at the thought...\nAnd then you get hit by the basket.\nA passing bird sees you get hit and chuckles to itself.";
                }
            }
        }else if(score < 100f){
            // Stage 10, scores from 82 up to 100.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="10:不不不不不，我一点都没怕，真的";
                    Array[1]="你向下看了一眼。\n这个位置对于小马来说真的非常高了，\n好在你见过远比这更高悬崖...虽然不是筐子搭出来的。\n\n你一点都不害怕...咳咳...腿抖只是...只是因为小马的四肢太柔软了...\n...嗯，就是这样，我们继续吧。";
                }else if(language=="en"){
                    Array[0]="10:No no no, I'm not scared, really";
                    Array[1]="You looked down.\nThis position is really high for a pony,\nbut fortunately you've seen much higher cliffs before...although they weren't built from baskets.\n\nYou're not scared at all...ahem...your legs are just shaking because the pony's limbs are too soft...\n...yeah, that's it, let's continue.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="10:粉红音爆";
                    // The Chinese body is built in three parts with +=. The result is one string
                    // with the same \n breaks the English branch holds as a single literal.
                    Array[1]="你向下看了一眼。\n";
                    Array[1]+="“哇——哦——这里真的好高好高呀！”\n“嗯嗯...虽然我不是飞马，但从这个高度跳下去，说不定也可以出现...嗯...粉红音爆！！”\n";
                    Array[1]+="“但是，但是，这里真的好高好高——”\n“这样的话必须有匹小马在地上等着，在我落地前吓我一跳，我才能停在半空中然后安全降落...”\n“嗯~算啦~”";
                }else if(language=="en"){
                    Array[0]="10:Pink Sonicboom";
                    Array[1]="You looked down.\n\"Wow - oh - this is really high!\"\n\"Hmm...even though I'm not a pegasus, maybe I could make a...uh...Pink Sonicboom by jumping from this height!\"\n\"But, but, this is really high - \"\n\"In that case, there must be a pony waiting on the ground to scare me before I land, so that I can stop in mid - air and land safely...\"\n\"Hmm, forget it!\"";
                }
            }
        }else if(score < 130f){
            // Stage 11, scores from 100 up to 130.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="11:雷雨织成的舞台";
                    Array[1]="*暴雨袭来*\n你很难透过暴雨的缝隙看清落下来的筐子，时不时出现的闪电更刺激着你的眼睛。\n事情变得更艰难了，但你习以为常。\n“很好...很好......”\n你很善于在前进的过程中克服此类阻碍，你知道，若是积极地去面对它们，你会逐渐形成自己的信念，这总能让你成功触及目标。\n......不过这次，你失算了。";
                }else if(language=="en"){
                    Array[0]="11: A Stage Woven from Thunderstorms";
                    Array[1]="A heavy rainstorm approaches\nIt's hard to see the baskets falling through the rain, with lightning occasionally piercing through, making your eyes ache.\nThings become more difficult,but you are used to it.\n“Good...good......”\nYou are good at overcoming obstacles while moving forward. You know that if you face them positively, you will gradually form your own beliefs, which will help you achieve your goals.\n......But this time, you miscalculated.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="11:黑云中的粉色身影";
                    Array[1]="周围的乌云越来越多，氛围开始变得忧郁。\n你开始怀念刚刚四处彩虹的风景。\n“呜......”\n但你想到了更棒的点子。\n“嘛，只是云朵先生有些...“不快乐”，我肯定不会被这种小事改变心情啦~！”\n“下次，我要把彩虹放进派对大炮里，让这里也充满彩虹~♪~ ”";
                }else if(language=="en"){
                    Array[0]="11: A Pink Figure in the Black Clouds";
                    Array[1]="The dark clouds were becoming denser and the atmosphere was becoming more melancholy.\nYou began to miss the scenery of rainbows everywhere.\n“Sigh......”\nBut then you came up with a better idea.\n“Well, Mr. Cloud is just a bit... 'unhappy', I certainly won't let this little thing affect my mood~！”\n“Next time, I'll put the rainbow in the party cannon and let this place be filled with rainbows too♪”";
                }
            }
        }else if(score < 142f){
            //短暂的宁静 ；风暴间歇期
            if(paC.CharacterType==0){
                // Stage 12 covers the narrow band from 130 up to 142.
                if(language=="cn"){                    
                    Array[0]="12:短暂的宁静";
                    Array[1]="乌云之上一片祥和，这里没有任何声音能影响你的思绪。\n风雨过后总是如此，你甚至有些习以为常。\n\n“啊...嗯...如果没有那些该死的筐子，我应该会在这里好好享受一会。\n话音未落，你被扣中了。\n你甚至觉得这一刻的自己有些滑稽，想记录下来和朋友分享。\n......还是算了。";
                }else if(language=="en"){
                    Array[0]="12: A Brief Calm";
                    Array[1]="Above the dark clouds, there is a peaceful atmosphere where no sound can disturb your thoughts.\nAfter the storm, it's always like this, and you're even used to it.\n\n“Ah...Hmm...If it weren't for those damn baskets, I'd enjoy myself here for a while.\nBefore you finish speaking, you're hit by one.\nYou even find yourself a bit comical at this moment, wanting to record and share it with your friends.\n......On second thought, never mind.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="12:美景？欢笑！";
                    Array[1]="“哇——这真是我见过最~美妙的景色！”\n“哦不，也许是第二美妙...嗯...或许是第三美妙？”\n“嗯... ...”\n(有点安静)\n“... ...！”\n“嗯哼~算啦~还是和大家一起大笑的样子最——美妙呀！”";
                }else if(language=="en"){
                    Array[0]="12: Scenic? Laughter!";
                    Array[1]="“Wow, this is the most ~ wonderful scenery I've ever seen!”\n“Oh no, maybe the second most wonderful... Hmm... or perhaps the third most wonderful?”\n“Hmm... ...”\n(A bit quiet)\n“... ...！”\n“Hmm~ never mind~ laughing together with everyone is still the most - wonderful!”";        
                }
            }
        }else if(score < 160f){
            // Stage 13, scores from 142 up to 160.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="13:有感而发";
                    Array[1]="天空逐渐被奇幻和神秘浸染，这是这里独有的夜色。\n云间的低语也传不到这里，你像是在无人的舞台中央起舞，星与光组成你舞动节奏的音符。\n“哦天，能不能把你那尴尬的台词给咽下去，别再说了。听上去我＊＊像个滑稽的芭蕾舞演员。”";
                }else if(language=="en"){
                    Array[0]="13: Inspired by Emotion";
                    Array[1]="The sky gradually becomes tinged with fantasy and mystery, a unique night scene in this place.\nThe whispers among the clouds don't reach here, and you dance in the center of the empty stage, with stars and light composing the notes of your rhythm.\n\"Oh, my goodness, can you please swallow your awkward lines and stop saying them? I sound like a ridiculous ballet dancer.\"";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="13:有“感”而发";
                    Array[1]="天空逐渐被奇幻和神秘……\n“哦哦!我知道这个!后面是‘这是这里独有的夜色’对吧？”\n嗯……是……不过还有……\n“云间的低语也传不到这里你像是在无人的舞台中央起舞星与光组成你舞动节奏的音符……噢！听上去很适合改编成一句笑话!”\n…………好吧。";
                }else if(language=="en"){
                    Array[0]="13: Inspired by 'Feelings'";
                    Array[1]="The sky gradually becomes tinged with fantasy and mystery...\n\"Oh, oh! I know this one! The next part is 'a unique night scene in this place', right ?\"\nWell...yes, but there's more...\n\"The whispers among the clouds don't reach here, and you dance in the center of the empty stage, with stars and light composing the notes of your rhythm... Oh! It sounds like it could be turned into a joke!\"\n..........Alright.";
                }
            }
        }else if(score < 180f){
            // Stage 14, scores from 160 up to 180.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="14:就你是公主是吧";
                    Array[1]="淡紫色的夜空使你昏昏欲睡...\n在静谧的梦中，你的眼前的画面开始闪烁，你梦见...\n- 你成为了天角兽，在空中自由地飞着。\n- 天上掉下来筐子，但你用魔法将它们变成灰烬。\n- 你落地了，其他小马对着你欢呼，她们叫你......\n- “筐子公主！”\n你醒了，发现自己被筐子扣中了。\n“啊，是个相反梦...(叹气)”";
                }else if(language=="en"){
                    Array[0]="14: So You're the Princess, Huh?";
                    Array[1]="The light purple night sky makes you feel drowsy...\nIn the peaceful dream, the scene before your eyes begins to flicker, and you dream of...\n- You becoming an alicorn and flying freely in the sky.\n- Baskets falling from the sky, but you using magic to turn them into ashes.\n- You landing on the ground, and other ponies cheering for you, calling you...\n- \"Basket Princess!\"\nYou wake up, realizing that you've been hit by a basket.\n\"Ah, it's a reverse dream... (sigh)\"";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="14:美梦摇篮";
                    Array[1]="淡紫色的夜空使你昏昏欲睡...\n在静谧的梦中，你的眼前的画面开始闪烁，你梦见...\n- 你拥有了一辆派对马车，与朋友们一起游遍世界，\n- 每到一个地方，你们就在那里举办一场派对...\n你醒了，发现自己被筐子扣中了。\n“哇噢~这可真是个会带来美梦的筐子！”\n你打算把这个筐子带回家，作为你的床板。";
                }else if(language=="en"){
                    Array[0]="14: Dream Cradle";
                    Array[1]="The pale purple night sky makes you feel sleepy...\nIn the quiet dream, the images in front of you begin to flicker, and you dream of...\n- You have a party carriage and travel the world with your friends.\n- Every time you arrive at a new place, you hold a party there...\nYou wake up and find yourself trapped in a basket.\nWow~ This is truly a basket that brings sweet dreams!\nYou plan to take this basket home and use it as your bed board.";
                }
            }
        }else if(score < 200f){
            // Stage 15, scores from 180 up to 200.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="15:To the ......";
                    Array[1]="这里很接近月球了。\n一路跳过来，你还是没能找到你要上来的原因。\n“虽然不知道为什么...但...感觉就是非去不可。”\n你突然头皮一麻，这情景似曾相识。\n\n几次深呼吸后，你调整好了情绪。\n却发现自己已经被筐子扣中了。";
                }else if(language=="en"){
                    Array[0]="15:To the ......";
                    Array[1]="It's very close to the moon here.\nYou jumped all the way here, but still couldn't find the reason why you had to come up here.\n\"Although I don't know why... I just feel like I have to come.\" You suddenly feel a tingling sensation on your scalp, as if you've been in this situation before.\n\nAfter taking a few deep breaths, you adjust your mood.\nBut then you realize that you've been caught in a basket.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="15:午夜......";
                    Array[1]="“......”\n......\n“快说点什么呀，旁白先生。”\n可...可我并不知道你在午夜会想些什么......\n“噢？现在已经午夜了嘛？！”\n是哦\n“哦！这个时间我应该.........”\n“...呼...呼噜...呼......”\n嗯？可以下班了？";
                }else if(language=="en"){
                    Array[0]="15: Midnight...";
                    Array[1]="''...''\n......\n''Say something, narrator.'' \nBut...I don't know what you're thinking at midnight...\n''Oh? Is it already midnight?!''\nYes.\n''Oh! At this time I should...''\n''...snore... snore... snore...''\nHuh? Can I go off work now?";
                }
            }
        }else if(score < 220f){
            // Stage 16, scores from 200 up to 220, the last stage with an upper bound.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="16:月亮公主......的快递员";
                    Array[1]="你能跳到月球的消息传到了Luna公主那里，\n她兴奋地找到你，希望你可以帮她把忘在月球上的一些物品带回来。\n当你问她为什么不自己上去拿时，她尴尬地看着你，额头冒汗。\n你接下了这份委托，又一次跳上了月球...\n...然后发现了满地的游戏卡带。";
                }else if(language=="en"){
                    Array[0]="16: The Moon Princess... Delivery Person";
                    Array[1]="The news of your ability to jump to the moon has reached Princess Luna,\nShe excitedly approached you, hoping you could help her retrieve some items she forgot on the moon.\nWhen you asked her why she didn't go get them herself, she looked at you awkwardly, sweating.\nYou took on the job and once again jumped onto the moon...\n...only to find game cartridges scattered all over the place.";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="16:让欢笑永驻夜空";
                    Array[1]="“哇——哦——...嗯...这就是月亮表面？”\n“它看上去...呃...少了一点......哦对！就是那个！”\n你在月亮表面画了一个巨——大的笑脸，在夜里，每一只小马都看得到它。\n你回到了地上，发现所有小马都很高兴。\n...除了Luna，她尴尬地看着你。\n......她可爱标记上的月亮也出现了一个笑脸。";
                }else if(language=="en"){
                    Array[0]="16:Let Laughter Reside in the Night Sky";
                    Array[1]="\"Wow - oh... umm... is this the surface of the moon ? \"\n\"It looks... uh... a bit lacking... Oh, right! That's it!\"\nYou drew a huge smiling face on the surface of the moon, visible to everypony at night.\nYou returned to the ground and found that all the ponies were very happy.\n...Except Luna, who looked embarrassed.\n...The smiling face also appeared on the moon on her cutie mark.";
                }
            }
        }else{
            // Stage 17 catches every score of 220 or more, so heights beyond that all get the same
            // text.
            if(paC.CharacterType==0){
                if(language=="cn"){                    
                    Array[0]="17:太空传教";
                    // The run of leading spaces is part of the Chinese string and shifts its first
                    // line in the display. The English version has only a single leading space.
                    Array[1]="                      <你已经到达了最高处>\n你跳到了完全没有重力的太空中，\n你努力摆动蹄子，但仍然离地球越来越远。\n不知过了多久，你撞上了一位早已停止思考的家伙。\n凝滞的双眼被你可爱的外表重新唤醒，他像着了魔一样捧着你的脑袋看来看去，还兴奋地说着什么你听不懂语言。\n现在，你被这个家伙死死抱住，期待着能乘着一颗流星返回地球...";
                }else if(language=="en"){
                    Array[0]="17:Space Missionary";
                    Array[1]=" <You have reached the highest point>\nYou jumped into space, where there's no gravity,\nYou tried to move your hooves, but you were drifting further away from Earth.\nAfter a while, you bumped into a guy who had stopped thinking long ago.\nYour adorable appearance revived his frozen eyes, and he excitedly held your head and examined you from different angles, saying something in a language you couldn't understand.Now you're stuck in his embrace, hoping to catch a ride on a shooting star back to Earth...";
                }
            }else{
                if(language=="cn"){                    
                    Array[0]="17:Laughter Song";
                    Array[1]="                      <你已经到达了最高处>\n你跳到了完全没有重力的太空中，\n没有了重力的束缚，你可以去到任何地方。\n你去了42个不同的星球，\n与形态各异的智慧生物开了42场狂欢派对。\n每一个见过你的太空文明都和你成为了伙伴，\n它们摒弃了黑暗森林的观念，\n准备像你一样，把欢笑传递到宇宙中的每一个角落。";
                }else if(language=="en"){
                    Array[0]="17:Laughter Song";
                    Array[1]=" <You have reached the highest point>\nYou jumped into the gravity-free space,\nwithout the shackles of gravity, you can go anywhere.\nYou went to 42 different planets,\nand threw 42 crazy parties with various intelligent beings.\nEvery space civilization that has seen you has become your friend,\nThey have abandoned the idea of the dark forest,\nready to spread laughter to every corner of the universe, just like you.";
                }
            }
        }
        // The array always has length 2, even when an unrecognised language leaves both entries
        // null.
        return Array;
    }
}
