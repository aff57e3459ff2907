/*
 * Holds the run state. Awake loads saved data. Start builds the road, places the car on the first
 * living segment, sets its speed from the saved stats and sets Running after a delay. Car and
 * other scripts read and clear Running to pause play. GameOver shows an overlay and reloads the
 * "Main" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public AudioSource AudioClip;
    public GameObject GameOverPrefab;

    public float DelayTimeOfStartGame = 1;


    public SaveData GameData;
    public int AmountOfCoin;

    public bool Running;



    public Car m_Car;
    public RoadManager m_RoadManager;


    public override void Awake()
    {
        base.Awake();

        this.GameData = SaveDateHandler.LoadGameData();


    }
    // Start is called before the first frame update
    void Start()
    {

        // Without a road manager, Start skips setup entirely and Running stays false.
        if (m_RoadManager != null)
            
        {
            InitGame();


            StartGame();

            // Speed is read after Init, so it reflects the saved level.
            m_Car.CarStats.Init(GameData.CarStats);
            Debug.Log(GameData.CarStats.currentSpeed + "-" + GameData.CarStats.minSpeed);

            m_Car.Speed = m_Car.CarStats.currentSpeed;


            StartCoroutine(DelayStartGame());



        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartGame()

    {

        m_Car.currentSegment = m_RoadManager.livingSegments[0];



        Segment currentSegment = m_RoadManager.livingSegments[0];





        Vector3 carPosition = new Vector3(currentSegment.StartPos.transform.position.x, currentSegment.StartPos.transform.position.y + currentSegment.Height, currentSegment.StartPos.transform.position.z);





        m_Car.transform.position = carPosition;



        m_Car.CurrentCharacterHeight = currentSegment.Height;

        // The camera gap measured here is what Car.FixedUpdate keeps constant on z.
        m_Car.m_OffsetWithTarget = carPosition.z - (m_Car.camera.transform.position.z);

    }



    public void InitGame()

    {


        m_RoadManager.InitRoad();

    }


    IEnumerator DelayStartGame()

    {



        yield return new WaitForSeconds(DelayTimeOfStartGame);





        Running = true;



    }

    internal void GameOver()
    {
        this.GameOverPrefab.SetActive(true);

        StartCoroutine(GameOverHandle());
    }

    /// <summary>
    /// Shows the overlay for 2 seconds before loading "Main".
    /// </summary>
    IEnumerator GameOverHandle()
    {
        yield return new WaitForSeconds(2);

        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Main");
    }




}
