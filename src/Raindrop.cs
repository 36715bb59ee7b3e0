/*
 * A raindrop that moves left and down, twice as fast downward, fades near the end of its life and
 * destroys itself after lifetime seconds. The spawner sets size, Speed, alpha and lifetime, then
 * calls initial_raindrop to apply the scale and opacity.
 */
using UnityEngine;

public class Raindrop : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer sprite;
    public float size = 1, Speed = 1, alpha = 1;
    float life;
    public float lifetime = 1;

    // Update is called once per frame
    void Update()
    {
        checkLife();
        Move();
    }
    public void initial_raindrop() {
        gameObject.transform.localScale = new Vector2(size, size);
        Color sp_color = sprite.color;
        sp_color.a = alpha;
        sprite.color = sp_color;
    }

    void Move() {
        Vector2 dropPos = gameObject.transform.position;
        dropPos.x -= Speed * Time.deltaTime;
        dropPos.y -= Speed * Time.deltaTime * 2f;
        gameObject.transform.position = dropPos;
    }
    void checkLife() {
        life += Time.deltaTime;
        if(life >= lifetime) {
            Destroy(gameObject);
        }
        else {
            float lifeUsed = life / lifetime;
            if(lifeUsed >= 0.7f) {
                // Fading starts at 70% of lifetime. At 80% the ratio is 1 − 0.1 × 3.4 = 0.66, and
                // it reaches zero at about 99%.
                float ratio = 1f - (lifeUsed - 0.7f) * 3.4f;
                if(ratio < 0)
                    ratio = 0;
                Color sp_color = sprite.color;
                sp_color.a = alpha * ratio;

                sprite.color = sp_color;
            }
        }
    }
}
