/*
 * Runs a countdown bar for zombie mode. While _activarModoZombie is set, Update drains _tiempo by
 * frame time and calls _player.serHumano() once it drops below zero; otherwise it refills slowly
 * up to _tiempo_max. Each change resizes the bar through cambiarDimensiones and rewrites the timer
 * text.
 */
using UnityEngine;
using TMPro;

public class BarraTiempoZombie : MonoBehaviour
{
    public float _tiempo_max;
    float _tiempo;
    public bool _activarModoZombie = false;
    public TextMeshProUGUI _txtTemporizador;
    public RectTransform _transformBarra;
    public Player _player;
    // Start is called before the first frame update
    public void Start()
    {
        _tiempo = _tiempo_max;
        _txtTemporizador.text = string.Format("{0:0.00}", _tiempo_max);

    }

    public void empezar()
    {
        _tiempo = _tiempo_max;
        _activarModoZombie = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (_activarModoZombie)
        {
            float delta = Time.deltaTime;
            _tiempo -= delta;
            cambiarDimensiones();
            _txtTemporizador.text = string.Format("{0:0.00}", Mathf.Max(0, _tiempo));
            if (_tiempo < 0)
            {
                _player.serHumano();
            }
        } else {
            if (_tiempo < _tiempo_max)
            {
                // The refill runs at a tenth of the drain rate, so one second of charge drained
                // takes ten seconds to come back.
                float delta = Time.deltaTime * 0.1f;
                _tiempo += delta;
                cambiarDimensiones();
                _txtTemporizador.text = string.Format("{0:0.00}", Mathf.Min(_tiempo_max, _tiempo));
            }
        }
    }

    public bool existeCarga()
    {
        // Charge counts only above one second, so a nearly empty bar reports none.
        if (_tiempo > 1)
        {
            return true;
        }
        return false;
    }

    public void cambiarDimensiones()
    {

        // Maps _tiempo onto a bar width of 0 to 120. For example, _tiempo_max 10 and _tiempo 5
        // give 60, and a negative _tiempo gives a negative offset.
        float t = Util.scale(0, _tiempo_max, 0, 120, _tiempo);
        _transformBarra.offsetMax = new Vector3(t, _transformBarra.offsetMax.y);
    }
    public void volverZombie()
    {
        _activarModoZombie = true;
    }

    public void volverHumano()
    {
        _activarModoZombie = false;
    }
}
