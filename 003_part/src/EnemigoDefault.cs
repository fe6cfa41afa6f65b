/*
 * Base class whose virtual members are empty or return defaults, for enemy types such as Zombie to
 * override. RaycastAtaque and RaycastPared drive an enemy through Girar, mover, getDir and setDir.
 */
using UnityEngine;

public class EnemigoDefault : MonoBehaviour
{
    public virtual int _Dir { get; set; }

    public virtual bool _Attack { get; set; }

    public virtual void Girar(){

    }

    public virtual void seguir(Vector3 target){

    }

    public virtual void mover(int dir){

    }

    public virtual int getDir() { return 0;}

    public virtual bool getAttack() { return false;}

    public virtual void setDir(int dir) { }

    public virtual void setAttack(bool attack) { }

}
