/*
 * Enemy that moves by adding horizontal force each physics step and turns around after a random
 * interval between _minContador and _maxContador. The direction lives in _dir, and setting _Dir
 * mirrors the sprite, so the two stay matched only if every change goes through _Dir.
 */
using UnityEngine;

public class Zombie : EnemigoDefault
{
    [Header("Atributos principales")]
    public Rigidbody2D _rb;
    public Collider2D _col;
    public Animator _anim;
    [Header("Atributos de personaje")]
    public float _vel;
    [Header("Atributos de direccion")]
    public int _dir;
    public override int _Dir
    {
        get
        {
            return _dir;
        }
        set
        {
            _dir = value;
            // This negates the scale instead of setting its sign, so assigning the same value
            // twice flips the sprite twice; setDir guards against that.
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }
    }

    [Header("Atributos de Armas")]
    public Transform _punto;
    [Header("Atributos de Giro Aleatorio")]
    private float _contador;
    private float _contadorSeleccionado;
    public float _minContador;
    public float _maxContador;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the starting direction from the scale's sign so that it matches the sprite's
        // facing.
        _dir = (int)Mathf.Sign((transform.localScale.x));
        calcularGiroRandom();
    }

    public override void Girar() {
        base.Girar();
        _Dir = _Dir*-1;
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.gameObject.CompareTag("Player"))
        {
            Debug.Log("Estas muerto");
        }
    }
    public override void mover(int dir)
    {
        float delta = Time.fixedDeltaTime;
        _contador += delta;
        // The counter advances only when mover is called, so the random turn timer pauses whenever
        // the enemy is not moved.
        _rb.AddForce(_vel * delta * new Vector2(dir, 0));
        if (_contador > _contadorSeleccionado)
        {
            Girar();
            // Resetting the counter and drawing a new interval after each turn keeps the patrol
            // turns irregular.
            _contador = 0;
            calcularGiroRandom();
        }

    }

    public override int getDir()
    {
        return _Dir;
    }

    public override void setDir(int dir)
    {
        if (_Dir != dir)
        {
            _Dir = dir;
        }
    }

    private void calcularGiroRandom() {
        _contadorSeleccionado = Random.Range(_minContador, _maxContador);
    }
}
