using UnityEngine;

public class RoleBase : MonoBehaviour
{
    public RoleType roleType;
    /// <summary>
    /// 图片
    /// </summary>
    protected UISprite_shader img;
    /// <summary>
    /// 血量
    /// </summary>
    public int hp;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int attack;
    /// <summary>
    /// 设置移动的x 坐标
    /// </summary>
    public float localx;
    public float localy;

    public NewBattle newbattle;

    public void setBattle(NewBattle newbattle)
    {
        this.newbattle = newbattle;
    }

    /// <summary>
    /// 设置hp
    /// </summary>
    /// <param name="hp"></param>
    public void sethp(int hp)
    {
        this.hp = hp;
    }
    /// <summary>
    /// 设置攻击力
    /// </summary>
    /// <param name="att"></param>
    public void setattack(int att)
    {
        attack = att;
    }
    public enum RoleType
    {
        hero,
        monster
    }

    void Awake()
    {
        // The sprite is found before onAwake so subclass setup can already use img.
        img = GetComponentInChildren<UISprite_shader>();
        onAwake();
    }
    // Use this for initialization
    void Start()
    {
        onStart();
    }

    // Update is called once per frame
    void Update()
    {
        onUpdate();
    }

    public void initRoleType(RoleType roletype)
    {
        roleType = roletype;
        // Hero sprites are mirrored so they face the other way from monsters; z takes the y scale,
        // which only holds while scales are uniform.
        if (roletype==RoleType.hero)
        {
            Vector3 localsc = img.transform.localScale;
            img.transform.localScale = new Vector3(localsc.x * -1, localsc.y, localsc.y);
        }
    }

    public virtual void onAwake()
    {

    }
    // Use this for initialization
    public virtual void onStart()
    {

    }

    // Update is called once per frame
    public virtual void onUpdate()
    {

    }
}
