    /*
     * Runs one level from scene load to the result screen. Start brings up the account, level and
     * interface managers in order, spawns the selected car and plays an objectives preview.
     * StartRun starts a countdown, and Update calls EndRun when it expires. EndRun starts
     * EndSessionRun, which branches on Account.instance.gameState into a career round table, a
     * championship ladder match or a timed-run result. Career and championship progress survives
     * scene reloads through PlayerPrefs keys, and the private placement field carries the player's
     * rank between the results coroutines and the final rank screens. Nitro, slow-motion
     * destruction, car resets and the preview all tune the shared objectiveCamera rig and the
     * global Time.timeScale.
     */
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Static handle assigned in Start, so it is null until that Start has run, and a later
        /// GameManager's Start would replace it.
        /// </summary>
        public static GameManager instance;
        public GameObject RealisticCarTest;
        /// <summary>
        /// The car instance spawned from CurrentCar.Model in SetPlayerValues. Death, DoNitro, the
        /// camera code and ResetCarPosition all move or read this same object.
        /// </summary>
        public GameObject Player;
        /// <summary>
        /// Taken from the spawned car. DoNitro pushes it, and EndRun and ResetCarPosition zero its
        /// linear and angular velocity.
        /// </summary>
        public Rigidbody playerRigidbody;
        /// <summary>
        /// BikeControl on the spawned car. SetPlayerValues writes its power, and StartRun makes its
        /// transform the camera target, which is the same transform as Player.
        /// </summary>
        public BikeControl bike;
        /// <summary>
        /// The account's entry at index Account.instance.CurrentCar. DoNitro drains its Nitro value
        /// directly, so the fuel level lives here and not in a separate counter.
        /// </summary>
        public Account.Car CurrentCar;
        /// <summary>
        /// Fallback spot for Death when moving back from the stored position would leave the car
        /// where it already is.
        /// </summary>
        public Transform spawnPosition;
        private bool startFlippedTimer = false;
        private float flippedTimer;
        /// <summary>
        /// Computed once at spawn from the car's current nitro plus its upgrades, so refills after
        /// that do not change it.
        /// </summary>
        public float maxNitro;
        /// <summary>
        /// Camera distance saved just before a boost. cameraNitroReset pulls the camera back in
        /// until it reaches this value.
        /// </summary>
        private float startDistance;
        private bool airStarted = false;
        private float airStartTime;
        /// <summary>
        /// Read and rewritten only in Death, where each death moves it another 10 units.
        /// </summary>
        private Vector3 lastPos;
        private bool reset = false;
        private float lastAirTime;
        /// <summary>
        /// One camera rig shared by every view change here. The base chase distance of 6.4 is
        /// restored by StopShowObjectives and resetSpecialDestruction, and nitro, destruction and
        /// the objectives preview each override distance, height, yaw, target or damping.
        /// </summary>
        public CarCameras objectiveCamera;
        //score related
        [System.NonSerialized]
        public int StuntPoints = 250;
        /// <summary>
        /// NonSerialized keeps Unity from saving these fields in the scene or prefab, so each
        /// instance starts with the initializer values written here, whatever the Inspector once
        /// showed.
        /// </summary>
        [System.NonSerialized]
        public int ExtraPoints = 250;
        [System.NonSerialized]
        public int DestructionPoints = 250;
        [System.NonSerialized]
        public int DeformablePoints = 5;
        private float scorePerSecond = 12;

        //timer
        private float gameTime = 0;
        /// <summary>
        /// Update counts time only while this is true. StartRun sets it, and EndRun clears it so
        /// the run can end only once.
        /// </summary>
        public bool startTimer = false;
        /// <summary>
        /// Length of a run in seconds. Remaining time is gameLength minus gameTime, and both the
        /// HUD clock and the championship result are built from it.
        /// </summary>
        public float gameLength = 120;
        /// <summary>
        /// Frame counter that throttles the timer label refresh in Update.
        /// </summary>
        private int updateTimer = 0;
        public bool newLevel = false;

        //heights
        private Vector3 idealRotation = Vector3.zero;
        /// <summary>
        /// Normal camera rotation damping. ShowObjectives drops the damping to 0.5 for slow swings,
        /// and StartRun and StopShowObjectives put this value back.
        /// </summary>
        [System.NonSerialized]
        public float origRotationDamping = 3f;


        //Championship Variables
        private int placement = 12;
        /// <summary>
        /// Chooses between the failure text and the reward in the TimedRun branch of EndSessionRun.
        /// </summary>
        public bool timedRunCompleted = false;

        public dfFontBase font;

        /// <summary>
        /// Unity calls this once on load. The managers are found by type and started in a fixed
        /// order: account, level manager, level data, then interface. The analytics hit and the
        /// objective entries that follow read LevelData.instance and InterfaceManager.instance.
        /// </summary>
        void Start()
        {
            instance = this;

            // Time.timeScale is global and survives scene loads. A reload during
            // SpecialDestruction's 0.7 slow motion would otherwise carry that speed into the new
            // run.
            Time.timeScale = 1;

            (FindObjectOfType(typeof(Account)) as Account).startAccount();
            LevelData data = (FindObjectOfType(typeof(LevelManager)) as LevelManager).StartLevelManager();
            data.startLevelData();
            (FindObjectOfType(typeof(InterfaceManager)) as InterfaceManager).startInterfaceManager();
            Analytics.gua.sendEventHit("LoadLevel", LevelData.instance.Name, null, 0);
            InterfaceManager.instance.SetObjectiveEntries();
            
            // Must be set before SetPlayerValues, which spawns this car's Model and reads its
            // upgrade counts.
            CurrentCar = Account.instance.Cars[Account.instance.CurrentCar];

            SetPlayerValues();

            // The rig is started before the preview coroutine, which immediately retargets and
            // snaps it.
            objectiveCamera.startCarCameras();
            // Started by name so StopShowObjectives can end it early with
            // StopCoroutine("ShowObjectives").
            StartCoroutine("ShowObjectives");
        }

        /// <summary>
        /// Counts the run down while startTimer is set and ends the run when the whole length has
        /// elapsed.
        /// </summary>
        public void Update()
        {
            if (startTimer)
            {
                // Time.deltaTime is scaled, so during SpecialDestruction's slow motion the run
                // clock also runs at 70 percent speed.
                gameTime += Time.deltaTime;
                updateTimer++;
                // The label is refreshed every third frame rather than every frame. Remaining time
                // 74.7 s is rounded to 75 first and shows as "1:15", so the seconds never read 60.
                if (updateTimer > 2)
                {
                    InterfaceManager.instance.Timer.Text = string.Format("{0:0}:{1:00}", Mathf.Floor(Mathf.Round(gameLength - gameTime) / 60),
                        Mathf.Round(gameLength - gameTime) % 60);
                    updateTimer = 0;
                }
                // EndRun clears startTimer, so this fires on a single frame even though gameTime
                // can overshoot gameLength slightly.
                if (gameTime >= gameLength)
                {
                    EndRun();
                }
            }
        }


        public void SetPlayerValues()
        {
            // Spawns at LevelData.instance.spawn, not at the spawnPosition field, which only Death
            // uses.
            Player = Instantiate(CurrentCar.Model, LevelData.instance.spawn.position, LevelData.instance.spawn.rotation) as GameObject;
            // The car model needs a Rigidbody and a BikeControl, because bike is dereferenced
            // right away and playerRigidbody is used by nitro and resets.
            playerRigidbody = Player.GetComponent<Rigidbody>();
            bike = Player.GetComponent<BikeControl>();
            // Start power plus each upgrade count times its amount, divided by 100. For example,
            // 200 + (2 * 10) + (1 * 5) = 225 before the division.
            bike.bikeSetting.bikePower = (CurrentCar.StartPower + (CurrentCar.PowerUpgrade * Account.instance.PowerPerUpgrade) + (CurrentCar.TorqueUpgrade * Account.instance.TorquePerUpgrade)) / 100;
            // The nitro cap is the car's current Nitro plus the upgrades' amount. DoNitro drains
            // CurrentCar.Nitro itself, so this is read once at spawn.
            maxNitro = CurrentCar.Nitro + (CurrentCar.NitroUpgrade * Account.instance.NitroPerUpgrade);
        }

        /// <summary>
        /// Pulls the camera out to a wide side view and slows the game to 70 percent. Invoke counts
        /// scaled time, so the 1.5 s delay lasts about 1.5 / 0.7 = 2.14 real seconds before the
        /// view and speed come back.
        /// </summary>
        public void SpecialDestruction()
        {
            objectiveCamera.yawAngle = 60;
            objectiveCamera.height = 9f;
            objectiveCamera.distance = 20f;
            Time.timeScale = .7f;
            Invoke("resetSpecialDestruction", 1.5f);
        }

        /// <summary>
        /// Restores fixed values (distance 6.4, height 2.7, yaw 0, speed 1), not whatever the
        /// camera had before. A distance widened by an active nitro boost is therefore replaced by
        /// 6.4.
        /// </summary>
        public void resetSpecialDestruction()
        {
            objectiveCamera.distance = 6.4f;
            objectiveCamera.height = 2.7f;
            objectiveCamera.yawAngle = 0;
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Shrinks the camera distance by 0.03 per step until it is no longer above startDistance.
        /// For example, a boost that widened it by 1.5 takes 50 steps back.
        /// </summary>
        private IEnumerator cameraNitroReset()
        {
            while (objectiveCamera.distance > startDistance)
            {
                objectiveCamera.distance -= .03f;
                // WaitForSeconds resumes on the first frame after 0.01 s, so at normal frame rates
                // this is one step per frame.
                yield return new WaitForSeconds(.01f);
            }
            // The last step usually undershoots, for example 6.41 drops to 6.38, so the distance
            // is snapped to the exact saved value.
            objectiveCamera.distance = startDistance;
            yield return 0;
        }

        /// <summary>
        /// Only StopNitro starts the camera pull-back. When DoNitro runs dry on its own, the camera
        /// stays at its widened distance.
        /// </summary>
        public void StopNitro()
        {
            StopCoroutine("DoNitro");
            StartCoroutine(cameraNitroReset());
        }
        public void BoostNitro()
        {
            // Saved first: DoNitro's first step runs at once and already widens the camera.
            startDistance = objectiveCamera.distance;
            // Started by name so StopNitro's StopCoroutine("DoNitro") can find it. Calling
            // BoostNitro again while it runs starts a second drain alongside the first and saves
            // the already widened distance.
            StartCoroutine("DoNitro");
        }

        /// <summary>
        /// Each step burns NitroBurnRate from the car, clamps the tank at 0, pushes the car
        /// forward, refreshes the bar and widens the camera by 0.03. With Nitro 100 and a burn rate
        /// of 2, it runs 50 steps and widens the camera by 1.5. The loop never starts when the tank
        /// is already empty.
        /// </summary>
        private IEnumerator DoNitro()
        {

            while (CurrentCar.Nitro > 0)
            {
                CurrentCar.Nitro -= CurrentCar.NitroBurnRate;
                if (CurrentCar.Nitro < 0)
                {
                    CurrentCar.Nitro = 0;
                }
                // TransformDirection(Vector3.forward) is the car's own forward axis, so the push
                // follows the car's heading. The force is applied once per step, not per physics
                // tick.
                playerRigidbody.AddForce(Player.transform.TransformDirection(Vector3.forward) * 30000f);
                InterfaceManager.instance.UpdateNitroBar();
                objectiveCamera.distance += .03f;
                yield return new WaitForSeconds(.01f);
            }
            yield return 0;
        }

        public void Death()
        {
            // The running combo is closed before the car is moved.
            ScoreManager.instance.EndCombo();

            // The car's x and z before the move are kept to test below whether the move actually
            // changed anything.
            float plx = Player.transform.position.x;
            float plz = Player.transform.position.z;

            // Equivalent to lastPos + normalize(lastPos - carPos) * 10, a point 10 units beyond
            // lastPos, on the side away from the car. With lastPos (0,0,0) and the car at (0,0,5),
            // the result is (0,0,-10). The result is stored back into lastPos, so each death steps
            // it further.
            lastPos = lastPos - (lastPos - Player.transform.position).normalized * -10;
            Player.transform.position = lastPos;

            // If the new spot is within 0.2 of the old one on both x and z, the step did nothing
            // useful, so the car goes to spawnPosition instead.
            if (Mathf.Abs(plx - Player.transform.position.x) < 0.2f)
            {
                if (Mathf.Abs(plz - Player.transform.position.z) < 0.2f)
                {
                    Player.transform.position = spawnPosition.position;
                }
            }
            // Lifts the car 1.5 units, keeps only its yaw and clears its motion, wherever it was
            // placed above.
            ResetCarPosition();
        }

        /// <summary>
        /// Shows the loading screen first, then loads the Garage scene asynchronously through the
        /// LoadMenu coroutine.
        /// </summary>
        public void Quit()
        {
            LoadingScreen.Instance.ShowLoadingScreen();
            StartCoroutine(LoadMenu());
        }

        private IEnumerator LoadMenu()
        {
            AsyncOperation async = Application.LoadLevelAsync("Garage");
            yield return async;
        }

        /// <summary>
        /// Synchronously reloads the current scene, so this manager and the level are rebuilt and
        /// Start runs again. Only PlayerPrefs and anything kept outside the scene carry over, which
        /// is how the championship moves on to its next round.
        /// </summary>
        public void Retry()
        {
            LoadingScreen.Instance.ShowLoadingScreen();
            Application.LoadLevel(Application.loadedLevel);
        }

        /// <summary>
        /// Calls ReformMesh on every entry of LevelData.instance.Deformables.
        /// </summary>
        public void ResetDeform()
        {
            foreach (DeformableCar dCar in LevelData.instance.Deformables)
            {
                dCar.ReformMesh();
            }
        }

        /// <summary>
        /// Stops the clock first so Update cannot call this again, then freezes the car and closes
        /// the combo. EndSessionRun reads ScoreManager.instance.Score afterwards, and it runs up to
        /// its first yield before StartCoroutine returns.
        /// </summary>
        public void EndRun()
        {
            startTimer = false;
            playerRigidbody.angularVelocity = Vector3.zero;
            playerRigidbody.velocity = Vector3.zero;
            InterfaceManager.instance.ShowTextTimesUp();
            ScoreManager.instance.EndCombo();
            // determine if player has won / lost against enemy
            StartCoroutine(EndSessionRun());
            Analytics.gua.sendEventHit("EndRun", LevelData.instance.Name, null, 0);
        }

        /// <summary>
        /// Resets the clock and hands the camera back to the car with normal damping. Calling it
        /// again restarts the run from zero.
        /// </summary>
        public void StartRun()
        {
            gameTime = 0;
            startTimer = true;
            objectiveCamera.rotationDamping = origRotationDamping;
            objectiveCamera.target = bike.transform;
            Analytics.gua.sendEventHit("StartRun", LevelData.instance.Name, null, 0);
        }

        /// <summary>
        /// Builds the result screen for the current game mode. Career shows a ten-row round table
        /// and accumulates per-name placement sums. Championship compares remaining time with a
        /// round-dependent target. TimedRun grants or withholds a reward. Each branch ends by
        /// showing the button or screen that continues the flow.
        /// </summary>
        public IEnumerator EndSessionRun()
        {
            if (Account.instance.gameState == Account.GameState.Career)
            {
                foreach (dfLabel entry in InterfaceManager.instance.EndScoreEntries)
                {
                    entry.IsVisible = false;
                }
                // SessionIndex holds how many rounds of the career session were finished before
                // this one. It is increased here for the header, for example stored 1 shows "Round
                // 2/4", and saved back below only while it is under 4.
                int index = PlayerPrefs.GetInt("SessionIndex", 0);
                index++;

                InterfaceManager.instance.Header.Text = "End Scores: Round " + index + "/4";
                InterfaceManager.instance.ScoreSelection.IsVisible = false;
                InterfaceManager.instance.EndScores.IsVisible = true;
                InterfaceManager.instance.NextScoreButton.IsVisible = false;

                int currentScore = ScoreManager.instance.Score;
                int currentPlace = 0;

                int PointsForFirstPlace = LevelData.instance.PointsForFirstPlace;
                int PointsPerPlacement = LevelData.instance.PointsPerPlacement;
                // The copy lets opponents be removed as they are drawn without touching
                // LevelManager's list. Nine rows are filled from it, so it needs at least nine
                // names.
                List<string> opponents = new List<string>(LevelManager.instance.Opponents);
                List<string> placements = new List<string>();
                bool hasPlaced = false;

                yield return new WaitForSeconds(.25f);

                // The player takes the first row whose threshold PointsForFirstPlace minus
                // PointsPerPlacement times the row index is at or below their score, or row 9 if
                // none is. With 10000 first, 1000 per place and a score of 7500, rows 0 to 2 need
                // 10000, 9000 and 8000, so the player lands in row 3, fourth place.
                for (int i = 0; i < 10; i++)
                {
                    if (!hasPlaced && (currentScore >= PointsForFirstPlace - (PointsPerPlacement * i) || i == 9))
                    {
                        currentPlace = i;
                        placements.Add("Player");
                        InterfaceManager.instance.EndScoreEntries[i].Text = Account.instance.ConvertScore(currentScore);

                        //Load Score Selection box
                        InterfaceManager.instance.ScoreSelection.Position = new Vector3(InterfaceManager.instance.ScoreSelection.Position.x, InterfaceManager.instance.EndScoreEntries[i].Position.y, InterfaceManager.instance.ScoreSelection.Position.z);
                        InterfaceManager.instance.ScoreSelection.IsVisible = true;
                        hasPlaced = true;
                    }
                    else
                    {
                        //Random add enemy character, remove from list
                        int opponentIndex = Random.Range(0, opponents.Count);
                        placements.Add(opponents[opponentIndex]);
                        opponents.RemoveAt(opponentIndex);
                        // Opponent scores are random around their row's threshold, plus or minus a
                        // third of the step, using integer division. With 1000 per place, row 0
                        // draws from 9667 up to but not including 10333.
                        int placementScore = PointsForFirstPlace - (PointsPerPlacement * i);
                        int randomScore = Random.Range((placementScore - PointsPerPlacement / 3), (placementScore + PointsPerPlacement / 3));
                        InterfaceManager.instance.EndScoreEntries[i].Text = Account.instance.ConvertScore(randomScore);
                    }

                    //Add label with name to list and fill
                    InterfaceManager.instance.EndScoreEntries[i].transform.GetChild(0).GetComponent<dfLabel>().Text = placements[i];
                    InterfaceManager.instance.EndScoreEntries[i].IsVisible = true;
                    // Each name's Placement key sums its row indices over a session, starting from
                    // 0 in the session's first round (currentLevel 0). Rows 3, 1 and 2 give 6.
                    // ShowEndScores ranks names by this sum, lowest first.
                    int currentplacement = 0;
                    //Save to placement for Championship mode
                    if (Account.instance.currentSession.currentLevel > 0)
                    {
                        currentplacement = PlayerPrefs.GetInt(placements[i] + "Placement", 0);
                    }
                    PlayerPrefs.SetInt(placements[i] + "Placement", currentplacement + i);
                    yield return new WaitForSeconds(.1f);
                }

                //Give reward and unlock next level / next tournament based on place and game mode
                Account.instance.currentSession.currentLevel = PlayerPrefs.GetInt("CurrentSessionCurrentLevel", 0);
                Account.instance.currentSession.currentLevel = Account.instance.currentSession.currentLevel + 1;
                
                if (index < 4)
                {
                    //Save Session level
                    PlayerPrefs.SetInt("CurrentSessionCurrentLevel", Account.instance.currentSession.currentLevel);

                    //Save new level to PlayerPrefs
                    PlayerPrefs.SetString("selectedLevel", "Level" + Account.instance.currentSession.Levels[index]);
                    PlayerPrefs.SetInt("SessionIndex", index);
                }
                InterfaceManager.instance.NextScoreButton.IsVisible = true;
            }
            else if (Account.instance.gameState == Account.GameState.Championship)
            {
                // LadderRound is 0 for the first match, 1 for the semi-final and 2 for the final.
                // ContinueLadder advances it.
                Account.instance.currentLadder.currentRound = PlayerPrefs.GetInt("LadderRound", 0);

                //check round for opponent
                string opponent = "toet";
                if (Account.instance.currentLadder.currentRound == 0)
                {
                    //if round 0: add opponents and player and set opponent
                    List<string> opponents = new List<string>(LevelManager.instance.Opponents);
                    // Drops the entries at indices 7 and 8 and adds the player, so with nine
                    // opponents the bracket holds exactly eight names. The source list needs at
                    // least nine entries.
                    opponents.RemoveRange(7, 2); //Remove last two enemies
                    opponents.Add("Player");

                    //(round1) list entries and player and player's opponent for end scores
                    bool saveOpponent = false;
                    // Draws the eight names in random order into Round1, which must start empty
                    // because it is read back by index i. Pairs are slots (0,1), (2,3), (4,5) and
                    // (6,7).
                    for (int i = 0; i < 8; i++)
                    {
                        int opponentIndex = Random.Range(0, opponents.Count);
                        Account.instance.currentLadder.Round1.Add(opponents[opponentIndex]);
                        opponents.RemoveAt(opponentIndex);

                        InterfaceManager.instance.LadderEntries[i].Text = Account.instance.currentLadder.Round1[i];
                        //put player's opponent in variable for settheopponent
                        if (saveOpponent)
                        {
                            opponent = Account.instance.currentLadder.Round1[i];
                            saveOpponent = false;
                        }
                        if (Account.instance.currentLadder.Round1[i] == "Player")
                        {
                            if (i % 2 == 1)
                            {
                                opponent = Account.instance.currentLadder.Round1[i - 1];
                            }
                            else if (i % 2 == 0)
                            {
                                saveOpponent = true;
                            }
                        }
                    }
                }
                else
                {
                    // Rounds after the first use the rival ShowLadder saved for the player.
                    opponent = PlayerPrefs.GetString("NextOpponent", "Danger Machine");
                }

                dfLabel playerScore = InterfaceManager.instance.PlayerScore.transform.GetChild(0).GetComponent<dfLabel>();
                dfLabel opponentScore = InterfaceManager.instance.OpponentScore.transform.GetChild(0).GetComponent<dfLabel>();

                //round what is needed to be beaten to highest difficulty and determine if player has won
                playerScore.Text = Mathf.Round((gameLength - gameTime) * 10f) / 10f + " Seconds left";
                InterfaceManager.instance.OpponentScore.Text = opponent;
                float TimeForFirstPlace = LevelData.instance.TimeForFirstPlace;
                float TimePerPlacement = LevelData.instance.TimePerPlacement;
                float TimePerDifficulty = LevelData.instance.TimePerDifficulty;
                //get time to beat
                float scoreToBeat = TimeForFirstPlace + TimePerDifficulty * Account.instance.currentLadder.currentRound;
                bool winner = false;
                if (gameLength - gameTime > scoreToBeat)
                {
                    //Player has won
                    winner = true;
                }

                //round random score and set IsVisible true
                float min = scoreToBeat - TimePerPlacement / 3;
                float max = scoreToBeat + (TimePerPlacement / 5);
                float randomScore = 0;
                Account.instance.currentLadder.playerWins = winner;

                //if won score is between min and the time to beat
                //if lost score is between the time to beat and max
                if (winner)
                {
                    randomScore = Random.Range(min, scoreToBeat);
                    opponentScore.Text = Mathf.Round(randomScore * 10f) / 10f + " Seconds left";
                    playerScore.Color = Color.green;
                    opponentScore.Color = Color.red;
                }
                else if (!winner)
                {
                    randomScore = Random.Range(scoreToBeat, max);
                    opponentScore.Text = Mathf.Round(randomScore * 10f) / 10f + " Seconds left";
                    playerScore.Color = Color.red;
                    opponentScore.Color = Color.green;

                    // A loss fixes the final rank by round: losing the first match gives 4th, the
                    // semi-final 3rd and the final 2nd. A final win is set to 1st in
                    // ContinueLadder.
                    placement = 4 - Account.instance.currentLadder.currentRound;
                }

                playerScore.IsVisible = true;
                opponentScore.IsVisible = true;
                InterfaceManager.instance.ChampionshipEndScores.IsVisible = true;
            }
            else if (Account.instance.gameState == Account.GameState.TimedRun)
            {
                // The timed-run reward defaults to 4000 when no Reward key is stored.
                InterfaceManager.instance.WinnerLabel.IsVisible = false;
                if (!timedRunCompleted)
                {
                    InterfaceManager.instance.EndHeader.Text = "Not fast enough!";
                    InterfaceManager.instance.RewardLabel.Text = "Collect all checkpoints to complete this level!";
                    InterfaceManager.instance.EndHeader.Color = Color.red;
                }
                else
                {
                    //Load reward parameters from PlayerPrefs
                    int reward = PlayerPrefs.GetInt("Reward", 4000);
                    int currentLevel = PlayerPrefs.GetInt("LastPlayedLevel", 0);
                    // Unlocks the level two numbers above LastPlayedLevel. A stored 3 sets
                    // "Level5Unlocked".
                    PlayerPrefs.SetInt("Level" + (currentLevel + 2).ToString() + "Unlocked", 1);
                    Account.instance.Money += reward;
                    Account.instance.MiniSave();

                    //Reward and confirmation
                    InterfaceManager.instance.EndHeader.Text = "Mission Complete!";
                    InterfaceManager.instance.RewardLabel.Text = "You earned: " + Account.instance.ConvertMoney(reward) + " and you unlocked the next level!";
                    InterfaceManager.instance.EndHeader.Color = Color.green;
                    InterfaceManager.instance.ShowTextLevelUnlocked();
                }
                InterfaceManager.instance.RetryButton.IsVisible = true;
                InterfaceManager.instance.EndScreen.IsVisible = true;
            }
        }

        /// <summary>
        /// Public entry point so the UI can start the ShowEndScores coroutine.
        /// </summary>
        public void showEndScores()
        {
            StartCoroutine(ShowEndScores());
        }

        /// <summary>
        /// Ranks every opponent plus the player by their accumulated Placement sum, lowest first. A
        /// missing key counts as 0, and List.Sort is unstable, so equal sums can come out in any
        /// order. Only the first ten names are shown, so the list needs at least ten.
        /// </summary>
        private IEnumerator ShowEndScores()
        {
            List<string> placements = new List<string>(LevelManager.instance.Opponents);
            placements.Add("Player");
            placements.Sort(delegate(string x, string y)
            {
                return PlayerPrefs.GetInt(x + "Placement").CompareTo(PlayerPrefs.GetInt(y + "Placement"));
            }

               );


            foreach (dfLabel entry in InterfaceManager.instance.EndScoreEntries)
            {
                entry.IsVisible = false;
            }

            InterfaceManager.instance.ScoreSelection.IsVisible = false;

            InterfaceManager.instance.NextScoreButton.IsVisible = false;

            for (int i = 0; i < 10; i++)
            {
                InterfaceManager.instance.EndScoreEntries[i].Text = (i + 1).ToString();
                //Add label with name to list and fill
                InterfaceManager.instance.EndScoreEntries[i].transform.GetChild(0).GetComponent<dfLabel>().Text = placements[i];
                InterfaceManager.instance.EndScoreEntries[i].IsVisible = true;
                //Load Score Selection box
                if (placements[i] == "Player")
                {
                    InterfaceManager.instance.ScoreSelection.Position =
                        new Vector3(InterfaceManager.instance.ScoreSelection.Position.x,
                            InterfaceManager.instance.EndScoreEntries[i].Position.y,
                            InterfaceManager.instance.ScoreSelection.Position.z);
                    InterfaceManager.instance.ScoreSelection.IsVisible = true;

                    // Stored as a 1-based rank for EndCareer. If the player is not among the ten
                    // rows, placement keeps its previous value.
                    placement = i;
                    placement++;
                }
                yield return new WaitForSeconds(.1f);
            }

            // Four completed rounds end the career session, and the end-career button replaces the
            // next-round button.
            if (Account.instance.currentSession.currentLevel >= 4)
            {
                InterfaceManager.instance.EndCareerButton.IsVisible = true;
                InterfaceManager.instance.NextScoreButton.IsVisible = false;
            }
            else
            {
                InterfaceManager.instance.NextScoreButton.IsVisible = true;
            }
            yield break;
        }

        /// <summary>
        /// Turns placement into an ordinal ("1st", "2nd", "3rd", otherwise a number plus "th"), and
        /// rewards ranks 1 to 3 with the stored Reward (default 10000) and the next session's
        /// unlock. With ThisSession at its default 1, "Session2Unlocked" is set.
        /// </summary>
        public void EndCareer()
        {
            InterfaceManager.instance.EndHeader.Text = "Your rank is:";
            string newPlacement = string.Empty;
            if (placement == 1)
            {
                newPlacement = "1st";
            }
            else if (placement == 2)
            {
                newPlacement = "2nd";
            }
            else if (placement == 3)
            {
                newPlacement = "3rd";
            }
            else
            {
                newPlacement = placement.ToString() + "th";
            }
            InterfaceManager.instance.WinnerLabel.Text = newPlacement + " place!";

            if (placement <= 3)
            {
                //Load reward parameters from PlayerPrefs
                int reward = PlayerPrefs.GetInt("Reward", 10000);
                Account.instance.Money += reward;
                Account.instance.MiniSave();

                //Save new level to PlayerPrefs
                //Check tournament,save tournament completed + unlocked next tournament
                PlayerPrefs.SetInt("Session" + (PlayerPrefs.GetInt("ThisSession", 1) + 1).ToString() + "Unlocked", 1);

                //Reward and confirmation
                InterfaceManager.instance.RewardLabel.Text = "You earned: " + Account.instance.ConvertMoney(reward) + " and you unlocked the next level!";
                InterfaceManager.instance.WinnerLabel.Color = Color.green;
                InterfaceManager.instance.ShowTextLevelUnlocked();
            }
            else
            {
                InterfaceManager.instance.RewardLabel.Text = "Place 3rd or better to claim the reward and unlock the next level!";
                InterfaceManager.instance.WinnerLabel.Color = Color.red;
                
            }
            InterfaceManager.instance.EndScores.IsVisible = false;
            InterfaceManager.instance.EndScreen.IsVisible = true;
        }

        /// <summary>
        /// Public entry point so the UI can start the ShowLadder coroutine.
        /// </summary>
        public void showLadder()
        {
            StartCoroutine(ShowLadder());
        }

        /// <summary>
        /// Animates the bracket for the current round. LadderEntries 0 to 7 hold round one, 8 to 11
        /// round two and 12 to 13 the final pair. The player's match follows playerWins, the others
        /// are coin flips, and losers are greyed. The first two rounds save the player's next
        /// rival. The final calls ContinueLadder itself after a pause.
        /// </summary>
        private IEnumerator ShowLadder()
        {
            //Hide continue button + scorelist
            InterfaceManager.instance.ChampionshipEndScores.IsVisible = false;
            InterfaceManager.instance.NextLadderButton.IsVisible = false;

            if (Account.instance.currentLadder.currentRound == 0)
            {
                //hide round 2 and 3 until entered
                foreach (Transform label in InterfaceManager.instance.Round2.transform)
                {
                    label.GetComponent<dfLabel>().IsVisible = false;
                }
                InterfaceManager.instance.Round2.IsVisible = true;
                InterfaceManager.instance.Round3.IsVisible = false;
                
                //Show ladder
                InterfaceManager.instance.ChampionshipLadderScores.IsVisible = true;
                yield return new WaitForSeconds(.5f);

                //pits player against otherchampionship
                //update all round1 list to show championship progress
                int setCounter = 0;
                // setCounter ends up equal to i + 1 by the time the loser index is computed, so
                // each pass reads slots 2i and 2i + 1. Pass 2 compares slots 4 and 5.
                for (int i = 0; i < 4; i++)
                {
                    string entry1 = Account.instance.currentLadder.Round1[i + setCounter];
                    setCounter++;
                    string entry2 = Account.instance.currentLadder.Round1[i + setCounter];

                    int winnerIndex = 0;
                    // The player's match follows the stored playerWins; winnerIndex 1 means the
                    // second entry of the pair wins. Matches without the player are decided by a
                    // coin flip.
                    if (entry1 == "Player" || entry2 == "Player")
                    {
                        if (entry2 == "Player")
                        {
                            if (Account.instance.currentLadder.playerWins)
                            {
                                winnerIndex = 1;
                            }
                        }
                        else
                        {
                            if (!Account.instance.currentLadder.playerWins)
                            {
                                winnerIndex = 1;
                            }
                        }
                    }
                    else
                    {
                        winnerIndex = Random.Range(0, 2);
                    }

                    string winner = string.Empty;
                    //Colour loser grey
                    if (winnerIndex == 0)
                    {
                        winner = entry1;
                    }
                    if (winnerIndex == 1)
                    {
                        winner = entry2;
                    }
                    // This resolves to slot 2i + 1 - winnerIndex, which is always the other entry
                    // of the pair from the winner.
                    dfLabel loser = InterfaceManager.instance.LadderEntries[i + (setCounter - winnerIndex)];
                    loser.Color = Color.grey;

                    yield return new WaitForSeconds(.5f);
                    //Save winner + show winners in new ladder
                    Account.instance.currentLadder.Round2.Add(winner);
                    InterfaceManager.instance.LadderEntries[i + 8].Text = winner;
                    InterfaceManager.instance.LadderEntries[i + 8].IsVisible = true;

                    yield return new WaitForSeconds(.5f);
                }

                //get opponent and save for next round / continuation
                for (int i = 0; i < 4; i++)
                {
                    if (Account.instance.currentLadder.Round2[i] == "Player")
                    {
                        string opponent = "";
                        if (i % 2 == 1)
                        {
                            opponent = Account.instance.currentLadder.Round2[i - 1];
                        }
                        else if (i % 2 == 0)
                        {
                            opponent = Account.instance.currentLadder.Round2[i + 1];
                        }
                        PlayerPrefs.SetString("NextOpponent", opponent);
                        break;
                    }
                }

                InterfaceManager.instance.NextLadderButton.IsVisible = true;
            }
            else if (Account.instance.currentLadder.currentRound == 1)
            {
                //set visible round 2

                foreach (Transform label in InterfaceManager.instance.Round3.transform)
                {
                    label.GetComponent<dfLabel>().IsVisible = false;
                }

                InterfaceManager.instance.Round2.IsVisible = true;
                InterfaceManager.instance.Round3.IsVisible = true;

                InterfaceManager.instance.ChampionshipLadderScores.IsVisible = true;

                //load saved round 1 and round 2 entries
                for (int i = 0; i < 8; i++)
                {
                    // Round lists are rebuilt from the keys ContinueLadder wrote before the scene
                    // reload.
                    Account.instance.currentLadder.Round1.Add(PlayerPrefs.GetString("Round1Entry" + i.ToString()));
                }

                for (int i = 0; i < 4; i++)
                {
                    Account.instance.currentLadder.Round2.Add(PlayerPrefs.GetString("Round2Entry" + i.ToString()));
                }


                // Labels 8 to 11 take Round2[i % 8], which is indices 0 to 3. Round-one names that
                // did not reach Round2 are greyed.
                for (int i = 11; i >= 0; i--)
                {
                    if (i >= 8)
                    {
                        InterfaceManager.instance.LadderEntries[i].Text = Account.instance.currentLadder.Round2[i%8];
                    }
                    else
                    {
                        InterfaceManager.instance.LadderEntries[i].Text = Account.instance.currentLadder.Round1[i];
                        if (Account.instance.currentLadder.Round2.Contains(Account.instance.currentLadder.Round1[i]))
                        {
                            InterfaceManager.instance.LadderEntries[i].Color = Color.white;
                        }
                        else
                        {
                            InterfaceManager.instance.LadderEntries[i].Color = Color.grey;
                        }
                    }
                }

                yield return new WaitForSeconds(.5f);

                //pits player against other championship
                //round 2
                int setCounter = 0;
                for(int i = 0; i < 2;i++)
                {

                    // This uses the same pairing as round 1, on round-2 slots 8 to 11. The loser
                    // label is 8 + 2i + 1 - winnerIndex.
                    string entry1 = Account.instance.currentLadder.Round2[i + setCounter];
                    setCounter++;
                    string entry2 = Account.instance.currentLadder.Round2[i + setCounter];

                    int winnerIndex = 0;
                    if (entry1 == "Player" || entry2 == "Player")
                    {
                        if (entry2 == "Player")
                        {
                            if (Account.instance.currentLadder.playerWins)
                            {
                                winnerIndex = 1;
                            }
                        }
                        else
                        {
                            if (!Account.instance.currentLadder.playerWins)
                            {
                                winnerIndex = 1;
                            }
                        }
                    }
                    else
                    {
                        winnerIndex = Random.Range(0, 2);
                    }


                    string winner = string.Empty;
                    if (winnerIndex == 0)
                    {
                        winner = entry1;
                    }
                    if (winnerIndex == 1)
                    {
                        winner = entry2;
                    }
                    // Same slot arithmetic as round one, shifted by 8: pass 1 compares labels 10
                    // and 11, and the winner goes to label 13.
                    dfLabel loser = InterfaceManager.instance.LadderEntries[8 + i + (setCounter - winnerIndex)];
                    loser.Color = Color.grey;

                    yield return new WaitForSeconds(.5f);

                    //saves winner and shows the winner of the round
                    Account.instance.currentLadder.Round3.Add(winner);
                    InterfaceManager.instance.LadderEntries[i + 12].Text = winner;
                    InterfaceManager.instance.LadderEntries[i + 12].IsVisible = true;
                    yield return new WaitForSeconds(.5f);
                }

                

                //get opponent for the final round
                for (int i = 0; i < 2; i++)
                {
                    if (Account.instance.currentLadder.Round3[i] == "Player")
                    {
                        string opponent = "";
                        if (i % 2 == 1)
                        {
                            opponent = Account.instance.currentLadder.Round3[i - 1];
                        }
                        else if (i % 2 == 0)
                        {
                            opponent = Account.instance.currentLadder.Round3[i + 1];
                        }
                        PlayerPrefs.SetString("NextOpponent", opponent);
                        break;
                    }
                }

                InterfaceManager.instance.NextLadderButton.IsVisible = true;
            }
            else if (Account.instance.currentLadder.currentRound == 2)
            {
                InterfaceManager.instance.Round2.IsVisible = true;
                InterfaceManager.instance.Round3.IsVisible = true;

                InterfaceManager.instance.ChampionshipLadderScores.IsVisible = true;

                //load saved entries of all rounds
                for (int i = 0; i < 8; i++)
                {
                    Account.instance.currentLadder.Round1.Add(PlayerPrefs.GetString("Round1Entry" + i.ToString()));
                }

                for (int i = 0; i < 4; i++)
                {
                    Account.instance.currentLadder.Round2.Add(PlayerPrefs.GetString("Round2Entry" + i.ToString()));
                }

                for (int i = 0; i < 2; i++)
                {
                    Account.instance.currentLadder.Round3.Add(PlayerPrefs.GetString("Round3Entry" + i.ToString()));
                }

                // Fills all fourteen labels from the saved rounds, greying every name that did not
                // advance to the next round.
                for (int i = 13; i >= 0; i--)
                {
                    if (i >= 12)
                    {
                        InterfaceManager.instance.LadderEntries[i].Text = Account.instance.currentLadder.Round3[i%12];
                    }
                    else if (i >= 8 && i < 12)
                    {
                        InterfaceManager.instance.LadderEntries[i].Text = Account.instance.currentLadder.Round2[i % 8];
                        if (Account.instance.currentLadder.Round3.Contains(Account.instance.currentLadder.Round2[i % 8]))
                        {
                            InterfaceManager.instance.LadderEntries[i].Color = Color.white;
                        }
                        else
                        {
                            InterfaceManager.instance.LadderEntries[i].Color = Color.grey;
                        }
                    }
                    else
                    {
                        InterfaceManager.instance.LadderEntries[i].Text = Account.instance.currentLadder.Round1[i];
                        if (Account.instance.currentLadder.Round2.Contains(Account.instance.currentLadder.Round1[i]))
                        {
                            InterfaceManager.instance.LadderEntries[i].Color = Color.white;
                        }
                        else
                        {
                            InterfaceManager.instance.LadderEntries[i].Color = Color.grey;
                        }
                    }
                }

                yield return new WaitForSeconds(.5f);

                //pits player against other championship
                //final race
                string entry1 = Account.instance.currentLadder.Round3[0];
                string entry2 = Account.instance.currentLadder.Round3[1];

                int winnerIndex = 0;
                if (entry1 == "Player" || entry2 == "Player")
                {
                    if (entry2 == "Player")
                    {
                        if (Account.instance.currentLadder.playerWins)
                        {
                            winnerIndex = 1;
                        }
                    }
                    else
                    {
                        if (!Account.instance.currentLadder.playerWins)
                        {
                            winnerIndex = 1;
                        }
                    }
                }
                else
                {
                    winnerIndex = Random.Range(0, 2);
                }
                //Save final winner + colour loser grey + show

                dfLabel loser = null;
                // winnerIndex 0 means entry1 won, so the loser is slot 13; winnerIndex 1 means the
                // loser is slot 12.
                if (winnerIndex == 0)
                {
                    Account.instance.currentLadder.winner = entry1;
                    loser = InterfaceManager.instance.LadderEntries[13];
                }
                if (winnerIndex == 1)
                {
                    Account.instance.currentLadder.winner = entry2;
                    loser = InterfaceManager.instance.LadderEntries[12];
                }
                loser.Color = Color.grey;

                yield return new WaitForSeconds(1.5f);
                // The final does not wait for a button: after 1.5 s the ladder proceeds straight
                // to the rank screen.
                ContinueLadder();
            }
        }

        /// <summary>
        /// After the final (round 2), turns placement into a rank and a reward. Before that, it
        /// saves the bracket, advances LadderRound, and either reloads the scene so the player
        /// races the next round or, if the player lost, plays out the rest of the ladder.
        /// </summary>
        public void ContinueLadder()
        {
            if (Account.instance.currentLadder.currentRound == 2)
            {
                if (Account.instance.currentLadder.winner == "Player")
                {
                    // Any other final outcome keeps the placement set by EndSessionRun's loss
                    // branch.
                    placement = 1;
                }

                InterfaceManager.instance.EndHeader.Text = "Your rank is:";
                string newPlacement = string.Empty;
                if (placement == 1)
                {
                    newPlacement = "1st";
                }
                else if (placement == 2)
                {
                    newPlacement = "2nd";
                }
                else if (placement == 3)
                {
                    newPlacement = "3rd";
                }
                else
                {
                    newPlacement = placement.ToString() + "th";
                }
                InterfaceManager.instance.WinnerLabel.Text = newPlacement + " place!";

                if (placement <= 3)
                {
                    // The Championship key picks the prize tier, 1 by default: 10000, 30000 or
                    // 60000. Any other value leaves the reward at 0.
                    int currentLevel = PlayerPrefs.GetInt("Championship", 1);
                    int reward = 0;
                    if (currentLevel == 1)
                    {
                        reward = 10000;
                    }
                    else if (currentLevel == 2)
                    {
                        reward = 30000;
                    }
                    else if (currentLevel == 3)
                    {
                        reward = 60000;
                    }
                    //Save new level to PlayerPrefs
                    //Check tournament,save tournament completed + unlocked next tournament
                    if (placement == 1)
                    {
                        if (currentLevel == 1)
                        {
                            PlayerPrefs.SetInt("MediumChampionshipUnlocked", 1);
                        }
                        else if (currentLevel == 2)
                        {
                            PlayerPrefs.SetInt("HardChampionshipUnlocked", 1);
                        }
                        else if (currentLevel == 3)
                        {
                            PlayerPrefs.SetInt("ChampionsshipCompleted", 1);
                        }
                    }
                    else if (placement == 2)
                    {
                        // Second place gets two thirds with integer division: 10000 becomes 3333 *
                        // 2 = 6666, and 30000 becomes 20000. Third place gets a quarter: 60000
                        // becomes 15000.
                        reward = (reward/3) * 2;
                    }
                    else
                    {
                        reward = (reward / 4);
                    }

                    Account.instance.Money += reward;
                    Account.instance.MiniSave();

                    //Reward and confirmation
                    InterfaceManager.instance.RewardLabel.Text = "You earned: " + Account.instance.ConvertMoney(reward) + " and you unlocked the next level!";
                    InterfaceManager.instance.WinnerLabel.Color = Color.green;
                    InterfaceManager.instance.ShowTextLevelUnlocked();
                }
                else
                {
                    InterfaceManager.instance.RewardLabel.Text = "Place 3rd or better to claim a reward ";
                    InterfaceManager.instance.WinnerLabel.Color = Color.red;
                }
                InterfaceManager.instance.ChampionshipLadderScores.IsVisible = false;
                InterfaceManager.instance.EndScreen.IsVisible = true;
            }
            else
            {
                // Every round list is written to RoundNEntry keys so that the reloaded scene's
                // ShowLadder can rebuild the bracket.
                for (int i = 0; i < Account.instance.currentLadder.Round1.Count; i++)
                {
                    PlayerPrefs.SetString("Round1Entry" + i.ToString(), Account.instance.currentLadder.Round1[i]);
                }
                for (int i = 0; i < Account.instance.currentLadder.Round2.Count; i++)
                {
                    PlayerPrefs.SetString("Round2Entry" + i.ToString(), Account.instance.currentLadder.Round2[i]);
                }
                for (int i = 0; i < Account.instance.currentLadder.Round3.Count; i++)
                {
                    PlayerPrefs.SetString("Round3Entry" + i.ToString(), Account.instance.currentLadder.Round3[i]);
                }
                
                // The round is advanced before either path, so a reload and ShowLadder both see
                // the next round number.
                Account.instance.currentLadder.currentRound++;
                PlayerPrefs.SetInt("LadderRound", Account.instance.currentLadder.currentRound);
              
                //move player to next round and retry if won, otherwise play out the ladder
                if (Account.instance.currentLadder.playerWins)
                {
                    InterfaceManager.instance.Retry();
                }
                else
                {
                    StartCoroutine(ShowLadder());
                }
            }
        }
        /// <summary>
        /// Hides the HUD and previews the level's goals with slow camera damping. In Career, each
        /// uncompleted objective gets 2.5 s. Championship and TimedRun get one 2.5 s shot of the
        /// checkpoint object. StopShowObjectives then hands control back.
        /// </summary>
        private IEnumerator ShowObjectives()
        {
            InterfaceManager.instance.Interface.IsVisible = false;
            InterfaceManager.instance.ObjectiveWindow.IsVisible = true;
            objectiveCamera.rotationDamping = .5f;
            if (Account.instance.gameState == Account.GameState.Career)
            {
                int count = LevelData.instance.Objectives.Count;
                for (int i = 0; i < count; i++)
                {
                    if (!LevelData.instance.Objectives[i].Completed)
                    {
                        InterfaceManager.instance.SetShowObjectiveDescription(LevelData.instance.Objectives[i].Description);
                        if (LevelData.instance.Objectives[i].Item != null)
                        {
                            objectiveCamera.target = LevelData.instance.Objectives[i].Item.transform;
                            objectiveCamera.distance = 8.4f;
                            objectiveCamera.yawAngle = 0;
                            // InstantLookat snaps the camera with yaw 0, and yaw is then set to
                            // 100. Under the lowered damping, the camera swings slowly around the
                            // target during the wait.
                            objectiveCamera.InstantLookat();
                            objectiveCamera.yawAngle = 100;

                        }
                        else if (objectiveCamera.target != Player.transform)
                        {
                            objectiveCamera.target = Player.transform;
                            objectiveCamera.yawAngle = 0;
                            objectiveCamera.InstantLookat();
                            objectiveCamera.yawAngle = 150;
                        }

                        yield return new WaitForSeconds(2.5f);
                    }
                }
            }
            else if (Account.instance.gameState == Account.GameState.Championship || Account.instance.gameState == Account.GameState.TimedRun)
            {
                InterfaceManager.instance.SetShowObjectiveDescription("Collect the Checkpoints!");
                objectiveCamera.target = LevelData.instance.checkPointObject.transform;
                objectiveCamera.yawAngle = 0;
                objectiveCamera.InstantLookat();
                objectiveCamera.yawAngle = 100;
                objectiveCamera.distance = 10.4f;
                yield return new WaitForSeconds(2.5f);
            }
            StopShowObjectives();
            yield break;
        }

        /// <summary>
        /// Can also be called from outside to skip the preview. It stops the coroutine by name and
        /// restores the chase camera: player target, yaw 0, normal damping and distance 6.4.
        /// </summary>
        public void StopShowObjectives()
        {
            StopCoroutine("ShowObjectives");
            objectiveCamera.yawAngle = 0;
            objectiveCamera.target = Player.transform;
            objectiveCamera.rotationDamping = origRotationDamping;
            objectiveCamera.distance = 6.4f;
            objectiveCamera.InstantLookat();
            InterfaceManager.instance.ObjectiveList.IsVisible = true;
            InterfaceManager.instance.ObjectiveWindow.IsVisible = false;
        }

        /// <summary>
        /// Lifts the car 1.5 units and keeps only its yaw, so a flipped car lands upright facing
        /// the same way. It also clears all linear and angular motion.
        /// </summary>
        public void ResetCarPosition()
        {
            Player.transform.position += new Vector3(0, 1.5f, 0);
            Player.transform.eulerAngles = new Vector3(0, Player.transform.eulerAngles.y, 0);
            playerRigidbody.angularVelocity = Vector3.zero;
            playerRigidbody.velocity = Vector3.zero;
            reset = true;
        }
    }
