/*
 * Grows a spawned platform to about scale 2, holds it four seconds, then shrinks and destroys it.
 * Player hits take 0.5 off its scale, and touching the floor removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Platform : MonoBehaviour
{
    public GameObject collisionExplosion;
    /// <summary>
    /// The field is static, so it refers to the platform that started most recently.
    /// </summary>
    public static Rigidbody2D platformRB;
    private bool scaleUp = true;
    private void Start()
    {
        platformRB = GetComponent<Rigidbody2D>();
        StartCoroutine(Scale());
    }
    void Update()
    {
        if (transform.localScale.x <= 0)
        {
            Destroy(gameObject);
        }
    }
    IEnumerator Scale()
    {
        //grow//
        while (transform.localScale.x <= 2 && scaleUp == true)
        {
            transform.localScale += new Vector3(8, 8, 8) * Time.deltaTime;
            yield return null;
        }
        //the platform stays the same size//
        yield return new WaitForSeconds(4);
        //shrinks//
        while (transform.localScale.x >= 0)
        {
            transform.localScale -= new Vector3(1f, 1f, 1f) * Time.deltaTime;
            // Below scale 1 the shrink rate is 1 + 4 = 5 per second, so the last unit takes about
            // 0.2 s.
            if (transform.localScale.x <= 1)
            {
                //shrink faster once small//
                transform.localScale -= new Vector3(4f, 4f, 4f) * Time.deltaTime;
            }
            yield return null;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        scaleUp = false;

        if(collision.gameObject.CompareTag("Player"))
        {
            transform.localScale -= new Vector3(0.5f, 0.5f, 0.5f);
            GameObject tempExplosion = Instantiate(collisionExplosion, collision.contacts[0].point, Quaternion.identity);
            Destroy(tempExplosion, 5f);
            if (transform.localScale.x <= 0.5f)
            {
                Destroy(gameObject);
            }
        }
        else if(collision.gameObject.CompareTag("Floor"))
        {
            Destroy(gameObject);
        }
    }
}
