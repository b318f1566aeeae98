using UnityEngine;

public class laserScript : MonoBehaviour
{
    private LineRenderer laserLine;
    public GameObject petka;
    //вставляем существо, которое мы будем уничтожать
    private PetkaController PetkaScr;
    //вставляем переменную для сценария, который контролирует его состояние
    public float speed = 10f;
    // скорость полета
    void Start ()
    {
        // Lookup is by exact object name; without an object named Petka the next line throws.
        petka = GameObject.Find("Petka"); //пишем имя в кавычках 
        PetkaScr = petka.GetComponent<PetkaController>(); // создаем переменную, которая будет хранить в себе сценарий существа
        laserLine = GetComponent<LineRenderer>();
        laserLine.SetWidth(0.1f, 0.1f);
        Destroy (this.gameObject, 5);
        // Aims once at spawn; the laser does not track the creature afterwards.
        transform.LookAt (petka.transform.position);
        //автоматически уничтожаем лазер, если он не попал в цель (лазер сам уйдет в туман)
    }

    void Update()
    {
        transform.Translate (Vector3.forward * speed * Time.deltaTime);
        //движение лазера
    }
    void OnTriggerEnter (Collider col)
    //триггер для отработки прикосновения лазера к любому объекту
    {
        if (col.gameObject.name == "PetkaSphere")
            //если объект (существо), к которому лазер прикоснулся, является именно тем гоблином из кавычек, то...
        {
            // Guard keeps life points from going below zero.
            if (PetkaScr.countPoints >0)
                //спрашиваем того гоблина сколько у него есть жизней
            {
                PetkaScr.countPoints--;
                //вычитаем одну жизнь
            }
        }
        // Runs on any trigger contact, not only the sphere.
        Destroy(this.gameObject);
        //уничтожаем сам лазер
    }
}
