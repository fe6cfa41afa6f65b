using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BarraTiempoZombie : MonoBehaviour
{
    public float _tiempo_max = 8000f;//tiempo maximo permitido
    public bool _activarModoZombie = false;
    public TextMeshProUGUI _txtTemporizador; //texto que hace de cuenta atras
    public RectTransform _transformBarra; //barra sobre la que se reduce el tiempo dependiendo si eres Zombie o no

    public Player _player;

    // Start is called before the first frame update
    public void Start()
    {
        empezar();
    }

    //este metodo nos marca el tiempo maximo que poseemos
    public void empezar()
    {
        // Overrides both the 8000 initializer and the inspector value, so the bar always starts at
        // 5000, which existeCarga shows as "5%".
        _tiempo_max = 5000f;
    }

    //metodo que marca si existe cargar y lo muestra en el la barra en un txt
    public bool existeCarga()
    {
        // Float division, so 5000 shows as "5%" and 2500 as "2.5%".
        _txtTemporizador.text = (_tiempo_max/1000).ToString() + "%";

        // Stays true down to exactly zero and turns false only once the time goes negative.
        if (_tiempo_max / 1000 >= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //metodo que se encarga de cambiar la dimensiones de la barra dependiendo de cuanto tiempo queda para ser zombie
    public void cambiarDimensiones()
    {
        _player = FindObjectOfType<Player>().GetComponent<Player>();

        if (_player.isActiveAndEnabled == true)
        {
            _transformBarra.sizeDelta = new Vector2(_tiempo_max, _transformBarra.sizeDelta.y);

            // Drains 24 units per call; from 5000 it takes about 209 calls to drop below zero.
            _tiempo_max = _tiempo_max - 24f;

        }
        else //si no posees la habilidad de ser zombie entonces te regenera tiempo para ser zombie
        {
            _transformBarra.sizeDelta = new Vector2(_tiempo_max, _transformBarra.sizeDelta.y);

            _tiempo_max = _tiempo_max + 24f;

        }
        
        // Below zero sets _activarModoZombie to true and above 5000 sets it to false; in between
        // the flag is left as it was.
        if(_tiempo_max < 0)
        {
            volverHumano();
        }
        else if(_tiempo_max > 5000)
        {
            volverZombie();
        }

    }

    //este metodo te vuelve zombie
    public void volverZombie()
    {
        _activarModoZombie = false;
    }

    //este metodo te vuelve humano
    public void volverHumano()
    {
        _activarModoZombie = true;
    }
}
