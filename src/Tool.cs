/*
 * Static helpers used across a Unity game. They cover a shared System.Random behind the getRandom
 * methods, Unix-epoch milliseconds, and text formatting of durations. They also cover rectangle
 * and point hit tests, distances and angles between points, line intersection, point-in-triangle
 * tests, and fitting a parabola through three points. The only shared state is rd, which
 * setRandomSeed replaces, and the public unit strings hhh, mmm and sss, which the cut24hr overload
 * of mmToTimeHHMMSS_HMS reads when building its output. Every member is static even though the
 * class derives from MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using System;

/**
 * 工具类
 */
public class Tool : MonoBehaviour
{

    /// <summary>
    /// One generator serves every caller; setRandomSeed swaps it for a new one seeded from the
    /// clock.
    /// </summary>
    private static System.Random rd = new System.Random();

    private static readonly DateTime Jan1st1970 = new DateTime
(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static string ddd = "d";
    public static string hhh = "h";
    public static string mmm = "m";
    public static string sss = "s";
    //随机数种子
    public static void setRandomSeed()
    {
        // Ticks is a long; the int cast keeps only its low 32 bits, which still change with every
        // tick.
        rd = new System.Random((int)DateTime.Now.Ticks);
    }

    public static long currentTimeMillis()
    {
        // Milliseconds since the Unix epoch in UTC, with the fraction cut off by the cast.
        return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
    }

    public static void printCurrentTime()
    {
        Debug.Log(Tool.currentTimeMillis());
    }

    //按位右移动
    public static int bitMoveRight(int value, int moveStep)
    {
        //如果这个数是负数，先转换成2进制，在前面补出32-moveStep 个0，在转换成10进制
        if (value < 0)
        {
            // For negatives the shift runs on the 32-character binary string: each step drops the
            // last bit and puts a 0 in front, giving a logical (unsigned) shift, so -8 shifted by
            // 1 gives 2147483644; non-negative values take >>, which gives the same result when
            // the sign bit is 0.
            string binValueStr = System.Convert.ToString(value, 2);
            for (int i = 0; i < moveStep; i++)
            {
                binValueStr = "0" + binValueStr.Substring(0, 31);
            }
            return System.Convert.ToInt32(binValueStr, 2);
        }
        else
        {
            return (value >> moveStep);
        }
    }

    public static long bitMoveRight(long value, int moveStep)
    {
        //如果这个数是负数，先转换成2进制，在前面补出32-moveStep 个0，在转换成10进制
        if (value < 0L)
        {
            // Same as the int version over 64 characters: -1 shifted by 60 leaves four 1 bits,
            // giving 15.
            string binValueStr = System.Convert.ToString(value, 2);
            for (int i = 0; i < moveStep; i++)
            {
                binValueStr = "0" + binValueStr.Substring(0, 63);
            }
            return System.Convert.ToInt64(binValueStr, 2);
        }
        else
        {
            return (value >> moveStep);
        }
    }

    /// <summary>
    /// 判断矩形是否相交
    /// </summary>
    public static bool intersects(int x, int y, int w, int h, int x2, int y2,
                               int w2, int h2)
    {
        // Compares the distance between the two centres with half the summed sizes on each axis; +
        // binds tighter than >>, and <= counts touching edges, so (0,0,10,10) and (10,0,10,10)
        // give dx 10 against (10+10)>>1 = 10 and intersect.
        int dx = Mathf.Abs(x + (w >> 1) - (x2 + (w2 >> 1)));
        int dy = Mathf.Abs(y + (h >> 1) - (y2 + (h2 >> 1)));
        if (dx <= (w + w2 >> 1) && dy <= (h + h2 >> 1))
            return true;
        return false;
    }

    /// <summary>
    /// 判断矩形是否相交
    /// </summary>
    public static bool intersects(float x, float y, float w, float h, float x2, float y2,
                               float w2, float h2)
    {
        // Same centre test without integer halving; touching edges still count as intersecting.
        float dx = Mathf.Abs(x + (w / 2) - (x2 + (w2 / 2)));
        float dy = Mathf.Abs(y + (h / 2) - (y2 + (h2 / 2)));
        if (dx <= (w + w2) / 2 && dy <= (h + h2) / 2)
            return true;
        return false;
    }


    /// <summary>
    /// 判断点是否在矩形内
    /// </summary>
    public static bool inside(int X, int Y, int x, int y, int w, int h)
    {
        if ((w | h) < 0)
        {
            // At least one of the dimensions is negative...
            return false;
        }
        // Both edges are inclusive and a zero width or height is allowed, so (10,10) is inside
        // (0,0,10,10).
        if (X < x || Y < y)
        {

            return false;
        }
        if (X < x || X > x + w || Y < y || Y > y + h)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 判断点是否在矩形内
    /// </summary>
    public static bool inside(float X, float Y, float x, float y, float w, float h)
    {
        // Unlike the int version, a zero width or height is rejected here.
        if (w <= 0 || h <= 0)
        {
            // At least one of the dimensions is negative...
            return false;
        }
        if (X < x || Y < y)
        {

            return false;
        }
        if (X < x || X > x + w || Y < y || Y > y + h)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 浮点转换
    /// </summary>
    public static float scaleNum(int v, float price)
    {
        // Rounds price to two decimals by formatting a decimal with "f2" and parsing the text
        // back, so 3.14159 gives 3.14.
        string str = Convert.ToDecimal(price).ToString("f2");
        return float.Parse(str);
    }

    /// <summary>
    /// 判断点是否在区域内
    /// </summary>
    public static bool inside(float x, float y, Rect area)
    {
        float w = area.width;
        float h = area.height;
        float X = area.x;
        float Y = area.y;
        if (w < 0 || h < 0)
        {

            return false;
        }
        if (x < X || y < Y)
        {

            return false;
        }
        // w and h become the right and bottom edges; the left and top edges are inclusive and the
        // right and bottom exclusive, so in Rect(0,0,10,10) the point (0,5) is inside and (10,5)
        // is not.
        w += X;
        h += Y;

        //    overflow || intersect
        return ((w < X || w > x) &&
                (h < Y || h > y));
    }

    /// <summary>
    /// 判断集合是否包含
    /// </summary>
    public static bool contains(System.Collections.IList list, System.Object target)
    {
        if (list == null || target == null)
            return false;
        // Matches use each element's own Equals, so strings and boxed numbers compare by value.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Equals(target))
            {
                return true;
            }
        }
        return false;
    }

    public static bool contains(int x, int y, int width, int height, int X, int Y,
                                int W, int H)
    {

        // Tells whether rectangle (X,Y,W,H) lies wholly inside (x,y,width,height): with container
        // (0,0,10,10), (2,2,8,8) fits because its right edge 10 is not past 10, while (2,2,9,9)
        // reaches 11 and fails.
        int w = width;
        int h = height;
        // At least one of the dimensions is negative...
        if ((w | h | W | H) < 0)
        {
            return false;
        }
        // Note: if either dimension is zero, tests below must return false...
        if (X < x || Y < y)
        {
            return false;
        }

        w += x;
        W += X;
        if (W <= X)
        {
            // X+W overflowed or W was zero, return false if...
            // either original w or W was zero or
            // x+w did not overflow or
            // the overflowed x+w is smaller than the overflowed X+W
            if (w >= x || W > w)
                return false;
        }
        else
        {
            // X+W did not overflow and W was not zero, return false if...
            // original w was zero or
            // x+w did not overflow and x+w is smaller than X+W
            if (w >= x && W > w)
                return false;
        }
        h += y;
        H += Y;
        if (H <= Y)
        {
            if (h >= y || H > h)
                return false;
        }
        else
        {
            if (h >= y && H > h)
                return false;
        }

        return true;
    }


    //求点到直线的最短距离
    public static double pointToLine(double x1, double y1, double x2, double y2, double px, double py)
    {
        // The root is taken in float, so precision drops to single, and double.MaxValue from
        // pointToLineSq turns into infinity.
        return Mathf.Sqrt((float)pointToLineSq(x1, y1, x2, y2, px, py));
    }

    public static double pointToLineSq(double x1, double y1, double x2, double y2, double px, double py)
    {
        double a, b, c;
        a = lineSpaceSq(x1, y1, x2, y2);// 线段的长度
        b = lineSpaceSq(x1, y1, px, py);// (x1,y1)到点的距离
        c = lineSpaceSq(x2, y2, px, py);// (x2,y2)到点的距离
        // If the angle at either end of the segment is obtuse, the perpendicular foot lies outside
        // the segment and MaxValue is returned; for segment (0,0)-(10,0) and point (12,1), b = 145
        // exceeds a + c = 105.
        if (b > a + c || c > a + b)
        {
            return double.MaxValue;
        }

        x2 -= x1;
        y2 -= y1;
        px -= x1;
        py -= y1;
        // With the segment start moved to the origin, the squared distance is |p|² minus the
        // squared length of p's projection on the segment; for segment (0,0)-(10,0) and point
        // (4,3) that is 25 - 1600/100 = 9, so distance 3.
        double dotprod = (px * x2 + py * y2);
        double proj = (dotprod * dotprod) / (x2 * x2 + y2 * y2);
        double lenSq = px * px + py * py - proj;
        // Rounding can push the result just below zero for points on the line, so it is clamped.
        if (lenSq < 0)
        {
            lenSq = 0;
        }
        return lenSq;
    }

    public static double lineSpaceSq(double x1, double y1, double x2, double y2)
    {
        return ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
    }

    public static double getDistance(float x, float y, float tx, float ty)
    {
        return Mathf.Sqrt((x - tx) * (x - tx) + (y - ty) * (y - ty));
    }

    public static float getDistanceF(float x, float y, float tx, float ty)
    {
        return Mathf.Sqrt((x - tx) * (x - tx) + (y - ty) * (y - ty));
    }

    /// <summary>
    /// Only x and y are used; the z components are ignored.
    /// </summary>
    public static float getDiatanceFVecter(Vector3 f, Vector3 to)
    {
        return Tool.getDistanceF(f.x, f.y, to.x, to.y);
    }

    public static int getDistanceI(float x, float y, float tx, float ty)
    {

        // The squared distance is truncated to int before the root and the root again after, so
        // (0,0) to (1.5,1.5) gives 4.5, then 4, then 2.
        return ((int)Mathf.Sqrt((int)((x - tx) * (x - tx) + (y - ty) * (y - ty))));
    }

    public static int getDistanceI2(float x, float y, float tx, float ty)
    {

        // The squared distance truncated to int, which suits comparisons against a squared radius
        // without taking a root.
        return ((int)((x - tx) * (x - tx) + (y - ty) * (y - ty)));
    }

    /// <summary>
    /// 求出交点
    /// ax+by+c=0	a=y2-y1
    /// ——	=	——	b=x1-x2
    /// bx+dy+e=0	c=x2y1-x1y2
    /// </summary>
    public static float[] getIntersectPoint(float x1, float y1, float x2,
                                           float y2, float x3, float y3, float x4, float y4)
    {
        // Solves the two infinite lines through the point pairs with Cramer's rule; for
        // (0,0)-(2,2) and (0,2)-(2,0), D = 8, x = 8/8 and y = 8/8, giving (1,1). Parallel lines
        // make D zero, and the float division then gives infinity or NaN.
        float D = (x2 - x1) * (y3 - y4) - (x4 - x3) * (y1 - y2);
        float x = (y3 * x4 - x3 * y4) * (x2 - x1) - (y1 * x2 - x1 * y2) * (x4 - x3);
        x /= D;
        float y = (y1 * x2 - x1 * y2) * (y3 - y4) - (y3 * x4 - x3 * y4) * (y1 - y2);
        y /= D;
        return new float[] { x, y };
    }

    /// <summary>
    /// 获取随机数
    /// </summary>
    public static bool getRandomBool()
    {
        return ((rd.Next()) % 2 == 0) ? true : false;
    }

    public static int getRandom()
    {
        return rd.Next();
    }

    public static int getRandom(int range)
    {
        // The bound is exclusive and must not be negative: getRandom(6) gives 0 to 5.
        return rd.Next(range);
    }

    /// <summary>
    /// 获取随机整数
    /// </summary>
    public static int getRandomInt(int min, int max)
    {
        // max is exclusive, so getRandomInt(1, 7) gives 1 to 6, and min equal to max returns min.
        return rd.Next(min, max);
    }

    public static float getRandomFloat()
    {
        // Uniform in [0, 1).
        return (float)rd.NextDouble();
    }


    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeHHMMSS(long mm, bool cut24hr)
    {
        if (mm < 0)
        {
            return "0:00:00";
        }
        // Hours grow without limit unless cut24hr is set; adding 60 before % 60 leaves
        // non-negative values unchanged, so 3725000 ms gives hour 1, minute 62 % 60 = 2 and second
        // 3725 % 60 = 5, shown as "1:02:05".
        long hour = mm / 3600000;
        if (cut24hr)
        {
            hour %= 24;
        }

        long minute = (60 + (mm / 60000)) % 60;
        long second = (60 + (mm / 1000)) % 60;

        string ret = string.Empty;
        ret += hour;
        ret += ":";
        ret += (minute < 10) ? "0" + minute : minute.ToString();
        ret += ":";
        ret += (second < 10) ? "0" + second : second.ToString();
        return ret;
    }

    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeHHMM(long mm)
    {
        if (mm < 0)
        {
            return "00:00";
        }
        long hour = mm / 3600000;
        // Hours always wrap at 24 and carry no zero padding, so 90000000 ms gives hour 25, then 1,
        // shown as "1:00".
        hour %= 24;

        long minute = (60 + (mm / 60000)) % 60;

        string ret = string.Empty;
        ret += hour;
        ret += ":";
        ret += (minute < 10) ? "0" + minute : minute.ToString();
        return ret;
    }

    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeMMSS(int mm)
    {
        if (mm < 0)
        {
            return "00:00";
        }

        // Hours are dropped and minutes wrap at 60, so 3725000 ms gives "02:05".
        int minute = (60 + (mm / 60000)) % 60;
        int second = (60 + (mm / 1000)) % 60;

        string ret = string.Empty;
        ret += (minute < 10) ? "0" + minute : minute.ToString();
        ret += ":";
        ret += (second < 10) ? "0" + second : second.ToString();
        return ret;
    }

    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeHHMMSS_HMS(long mm)
    {
        if (mm < 0)
        {
            return "0h00m00s";
        }
        long hour = mm / 3600000;
        hour %= 24;

        long minute = (60 + (mm / 60000)) % 60;
        long second = (60 + (mm / 1000)) % 60;

        string ret = string.Empty;
        // Leading zero parts are left out, but once hours are shown the minutes are too: 3605000
        // ms gives "1h00m05s" and 65000 gives "01m05s".
        if (hour > 0)
        {
            ret += hour;
            ret += "h";
        }
        if (minute > 0)
        {
            ret += (minute < 10) ? "0" + minute : minute.ToString();
            ret += "m";
        }
        else if (hour > 0)
        {
            ret += "00m";
        }
        ret += (second < 10) ? "0" + second : second.ToString();
        ret += "s";
        return ret;
    }

    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeHHMMSS_HMS(long mm, bool cut24hr)
    {
        if (mm < 0)
        {
            // Same layout as the overload above, but the unit letters come from hhh, mmm and sss,
            // so changing those fields changes every string built here, the negative-input result
            // included.
            return "0" + hhh + "00" + mmm + "00" + sss;
        }
        long hour = mm / 3600000;
        if (cut24hr)
        {
            hour %= 24;
        }
        long minute = (60 + (mm / 60000)) % 60;
        long second = (60 + (mm / 1000)) % 60;

        string ret = string.Empty;
        if (hour > 0)
        {
            ret += hour;
            ret += hhh;
        }
        if (minute > 0)
        {
            ret += (minute < 10) ? "0" + minute : minute.ToString();
            ret += mmm;
        }
        else if (hour > 0)
        {
            ret += "00" + mmm;
        }
        ret += (second < 10) ? "0" + second : second.ToString();
        ret += sss;
        return ret;
    }

    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeHHMM_HM(long mm)
    {
        if (mm < 0)
        {
            return "0h00m";
        }
        long hour = mm / 3600000;
        hour %= 24;
        long minute = (60 + (mm / 60000)) % 60;
        string ret = string.Empty;
        // Minutes always appear and hours only when non-zero, so 300000 ms gives "05m".
        if (hour > 0)
        {
            ret += hour;
            ret += "h";
        }
        ret += (minute < 10) ? "0" + minute : minute.ToString();
        ret += "m";
        return ret;
    }

    /// <summary>
    /// 输入总毫秒数,返回时间
    /// </summary>
    public static string mmToTimeMMSS_MS(int mm)
    {
        if (mm < 0)
        {
            return "0m00s";
        }
        int minute = (60 + (mm / 60000)) % 60;
        int second = (60 + (mm / 1000)) % 60;
        string ret = string.Empty;
        // Minutes past a whole hour wrap and are shown only when non-zero: 3725000 ms gives
        // "02m05s", and 5000 gives "05s".
        if (minute > 0)
        {
            ret += (minute < 10) ? "0" + minute : minute.ToString();
            ret += "m";
        }
        ret += (second < 10) ? "0" + second : second.ToString();
        ret += "s";
        return ret;
    }

    /// <summary>
    /// 取得一个线段相对于水平正方向的角度（不管几个象限，一律是0~360度）
    /// </summary>
    public static float getAngle(float x1, float y1, float x2, float y2)
    {
        // Atan2 gives -180 to 180 degrees; adding 360 and taking % 360 maps that onto 0 up to 360,
        // so a segment pointing along -y gives -90, then 270.
        return (360 + Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg) % 360;
    }

    public static int getAngleI(float x1, float y1, float x2, float y2)
    {
        // The int cast comes before % 360 and truncates toward zero, so -90.5 degrees becomes 269.
        return (int)(360 + Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg) % 360;
    }

    /// <summary>
    /// 取得一个线段相对于水平正方向的角度（不管几个象限，一律是0~360度）
    /// </summary>
    public static float getAngle(float x1, float y1, float x2, float y2, float offset)
    {
        // offset is added before wrapping, so a segment along +x with offset 90 gives 90.
        return (360 + Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg + offset) % 360;
    }

    public static int getAngleI(float x1, float y1, float x2, float y2, int offset)
    {
        return (int)(360 + Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg + offset) % 360;
    }

    /// <summary>
    /// 根据两点坐标,移动速度求出移动时在X,Y轴的平均速度
    /// </summary>
    public static float[] calcSpeed(float x, float y, float tox, float toy,
                                    float linerSpeed)
    {
        float[] speeds = new float[2];
        float dx = (tox - x);
        float dy = (toy - y);
        // Speed is split in proportion to |dx| and |dy|, so |vx| + |vy| equals linerSpeed rather
        // than the vector length: dx 3, dy 4 and speed 7 give 3 and 4.
        float total = Mathf.Abs(dx) + Mathf.Abs(dy);
        // Already at the target: no speed.
        if (total == 0)
            return speeds;
        speeds[0] = dx / total * linerSpeed;
        speeds[1] = dy / total * linerSpeed;
        return speeds;
    }

    public static float getMax(float power0, float power1, float power2)
    {
        // Ties go to the earliest argument; the final return is reached only when an argument is
        // NaN.
        if (power0 >= power1 && power0 >= power2)
            return power0;
        if (power1 >= power0 && power1 >= power2)
            return power1;
        if (power2 >= power0 && power2 >= power1)
            return power2;
        return power0;
    }

    public static float getMin(float power0, float power1, float power2)
    {
        if (power0 <= power1 && power0 <= power2)
            return power0;
        if (power1 <= power0 && power1 <= power2)
            return power1;
        if (power2 <= power0 && power2 <= power1)
            return power2;
        return power0;
    }

    public static int getMaxId(float power0, float power1, float power2)
    {
        // Returns the index 0 to 2 of the largest value, with the same tie and NaN handling as
        // getMax.
        if (power0 >= power1 && power0 >= power2)
            return 0;
        if (power1 >= power0 && power1 >= power2)
            return 1;
        if (power2 >= power0 && power2 >= power1)
            return 2;
        return 0;
    }

    public static int getMinId(float power0, float power1, float power2)
    {
        if (power0 <= power1 && power0 <= power2)
            return 0;
        if (power1 <= power0 && power1 <= power2)
            return 1;
        if (power2 <= power0 && power2 <= power1)
            return 2;
        return 0;
    }

    /// <summary>
    /// 判断点是否在指定区域内
    /// </summary>
    public static bool inTriangle(Vector2 pos, Vector2 posA, Vector2 posB, Vector2 posC)
    {
        // The point is inside when the three triangles it forms with the corners add up to the
        // area of ABC, edges included; for A(0,0), B(4,0), C(0,4) with area 8, P(1,1) gives 2 + 2
        // + 4 = 8.
        double S_ABC = triangleAreaV(posA, posB, posC);
        double S = triangleAreaV(pos, posA, posB);
        S = S + triangleAreaV(pos, posA, posC);
        S = S + triangleAreaV(pos, posB, posC);
        /* 浮点型数据不推荐用相等判断，实际应用判断绝对值差值不超过一个极小量就认为相等
		 * 为了程序严谨这里应该使用 fabs((double)(A - A1 - A2 - A3)) < vlaueTypeMin
		 * 其中vlaueTypeMin是一个无限接近0.0的精度，根据需求调整
		 */
        double vlaueTypeMin = 0.0001;
        if (Mathf.Abs((float)(S_ABC - S)) < vlaueTypeMin)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 计算三角形面积，传入2D图的坐标
    /// </summary>
    private static double triangleAreaV(Vector2 pos1, Vector2 pos2, Vector2 pos3)
    {
        // Shoelace formula halved, with Abs so the order of the corners does not matter.
        return Mathf.Abs((pos1.x * pos2.y + pos2.x * pos3.y + pos3.x * pos1.y
                        - pos2.x * pos1.y - pos3.x * pos2.y - pos1.x * pos3.y) / 2f);
    }


    public static float[] parseCurve(int bulletX, int bulletY, int shotWidth, int shotHeight)
    {
        // Fits y = curve[0]·x² + curve[1]·x + curve[2] through the start, a peak half a shot width
        // ahead and shotHeight smaller in y, and an end at the start height; bullet (0,0) with
        // width 4 and height 4 gives 1, -4 and 0, so y = x² - 4x passes 0, -4 and 0 at x = 0, 2
        // and 4.
        float[] curve = new float[3];
        // 获得开口向下的抛物线三个参数
        int x1, y1;// 起点
        x1 = bulletX;
        y1 = bulletY;
        int x2, y2;// 最高点
        x2 = bulletX + shotWidth / 2;
        y2 = bulletY - shotHeight;
        int x3, y3;// 终点
        x3 = bulletX + shotWidth;
        y3 = bulletY;
        /* 带入公式得：二次项前系数 */
        curve[1] = (float)((y1 - y3) * (x1 * x1 - x2 * x2) - (y1 - y2) * (x1 * x1 - x3 * x3))
        / ((x1 - x3) * (x1 * x1 - x2 * x2) - (x1 - x2) * (x1 * x1 - x3 * x3));
        /* 带入公式得：一次项前系数 */
        curve[0] = (y1 - y2 - curve[1] * (x1 - x2)) / (x1 * x1 - x2 * x2);
        /* 带入公式得：常量 */
        curve[2] = y1 - curve[0] * x1 * x1 - curve[1] * x1;
        return curve;
    }

    public static int mmToDay(long mm)
    {
        // Whole days, truncated: 172799999 ms gives 1.
        return (int)(mm / (24 * 3600 * 1000));
    }
}
