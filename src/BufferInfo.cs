using System;
using System.Collections.Generic;

using UnityEngine;
using MessagePack;
using CustomData;
using Map = CustomData.Map;
using DG.Tweening;
using System.Linq;


/// <summary>
/// バッファ情報.
/// </summary>
[MessagePackObject(true)]
public class BufferInfo :
        Cmd
{
    /// <summary>
    /// プレーヤー ID.
    /// </summary>
    public int user_id;

    /// <summary>
    /// モジュールID.
    /// </summary>
    public int buff_id;

    /// <summary>
    /// モジュール種別.
    /// </summary>
    public int buff_type;

    /// <summary>
    /// 効果終了時間.
    /// </summary>
    public long end_time;

    /// <summary>
    /// 効果時間.ミリ秒.
    /// </summary>
    public int over_time;

    /// <summary>
    /// 効果量.
    /// </summary>
    public float buff_number;

    /// <summary>
    /// モジュール名.
    /// </summary>
    public string buff_name;

    /// <summary>
    /// モジュール説明.
    /// </summary>
    public string buff_desc;

    /// <summary>
    /// ステーションID.
    /// </summary>
    public int station_id;

    /// <summary>
    /// Extra duration value kept alongside over_time; it is not printed by ToString.
    /// </summary>
    public double br_over_time;

    public override string ToString()
    {
        // Casts buff_type directly to BufferType, so an unknown code prints as its number.
        return $"   【Buffer:user_id={user_id},buff_type={(BufferType)buff_type},buff_number={buff_number},over_time={over_time}】";
    }

    /// <summary>
    /// Caches the enum conversion of buff_type; None doubles as "not yet computed", so a buff_type
    /// that maps to None is recomputed on every read.
    /// </summary>
    BufferType _buffertype = BufferType.None;

    /// <summary>
    /// The cache is filled on first read and never refreshed, so a later change to buff_type is not
    /// reflected once a non-None value has been cached.
    /// </summary>
    public BufferType BuffType
    {
        get
        {
            if (_buffertype != BufferType.None)
            {
                return _buffertype;
            }
            int buff_type = this.buff_type;
            return _buffertype = (BufferType)buff_type;
        }
    }
}

[MessagePackObject(true)]
public class BufferInfoBluetooth :
        Cmd
{
    public int user_id;
    public BufferInfo buff;
    public List<BufferInfo> other_buff;

    /// <summary>
    /// Finalizer only drops references; the list contents are left intact for any other holder.
    /// </summary>
    ~BufferInfoBluetooth()
    {
        buff = null;
        other_buff = null;
    }
}
[MessagePackObject(true)]
public class BindBluetoothDevice :
        Cmd
{
    public int user_id;
    public string code;
}

[MessagePackObject(true)]
public class BindBluetoothDeviceSend :
        Cmd
{
    /// <summary>
    /// BTサーバーより取得したアクセストークン
    /// </summary>
    public string device_id;
}

//-----------------------------

/// <summary>
/// バッファ一覧.
/// </summary>
[MessagePackObject(true)]
public class BufferListData :
        Cmd
{
    /// <summary>
    /// プレーヤー ID.
    /// </summary>
    public int user_id;

    /// <summary>
    /// モジュール状態.
    /// </summary>
    public List<BufferInfo> buff_state = new List<BufferInfo>();

    /// <summary>
    /// Drops the list reference on finalization; the list contents are left intact for any other
    /// holder.
    /// </summary>
    ~BufferListData()
    {
        buff_state = null;
    }
}

//-----------------------------

/// <summary>
/// バッファ取得要求.
/// </summary>
[MessagePackObject(true)]
public class BufferRequest :
        Cmd
{
    /// <summary>
    /// プレーヤー ID.
    /// </summary>
    public int user_id;
}

//-----------------------------

/// <summary>
/// バッファ追加要求.
/// </summary>
[MessagePackObject(true)]
public class BufferAddRequest :
        Cmd
{
    /// <summary>
    /// モジュールアイテムID.
    /// </summary>
    public int item_id;
    /// <summary>
    /// 種類.
    /// </summary>
    public int kind;
    /// <summary>
    /// 色.
    /// </summary>
    public int color;
    /// <summary>
    /// 等級.
    /// </summary>
    public int level;
}

/// <summary>
/// バッファ追加要求.
/// </summary>
[MessagePackObject(true)]
public class BufferAddRequestCTF :
        Cmd
{
    /// <summary>
    /// ステーションID.
    /// </summary>
    public int station_id;
    /// <summary>
    /// モジュールID.
    /// </summary>
    public int buff_id;
    /// <summary>
    /// 部屋ID.
    /// </summary>
    public int room_id;
    /// <summary>
    /// ステーションの状態.
    /// </summary>
    public int number;
    /// <summary>
    /// ステーションの状態タイプ.
    /// </summary>
    public int station_type;

    /// <summary>
    /// room_id comes from CTFGameManager.GameID; when it is -1 the base constructor's area from the
    /// player position is kept, otherwise the area is replaced by (-2, GameID), which addresses the
    /// room's worker rather than a map cell.
    /// </summary>
    public BufferAddRequestCTF()
    {
        room_id = CTFGameManager.GameID;
        if (room_id != -1)
        {
            //wokerのエリアを指定
            SetArea(-2, CTFGameManager.GameID);
        }
    }
}

//-----------------------------
/// <summary>
/// バッファーパラメーター変更.
/// </summary>
[MessagePackObject(true)]
public class BufferNext :
        Cmd
{
    /// <summary>
    /// 待機時間.
    /// </summary>
    public float waiting_time;
    /// <summary>
    /// モジュールID.
    /// </summary>
    public int buff_id;
    /// <summary>
    /// モジュールの種類.
    /// </summary>
    public int buff_type;
    /// <summary>
    /// ステーションID.
    /// </summary>
    public int station_id;
    /// <summary>
    /// 部屋ID.
    /// </summary>
    public int room_id;
    /// <summary>
    /// ステーションの状態.
    /// </summary>
    public int number;
    /// <summary>
    /// ステーションの状態.
    /// </summary>
    public int station_type;
    /// <summary>
    /// Same area rule as BufferAddRequestCTF: GameID -1 keeps the base area, any other value sends
    /// to (-2, GameID).
    /// </summary>
    public BufferNext()
    {
        room_id = CTFGameManager.GameID;
        if (room_id != -1)
        {
            //wokerのエリアを指定
            SetArea(-2, CTFGameManager.GameID);
        }
    }
}


//-----------------------------

/// <summary>
/// バッファ削除要求.
/// </summary>
[MessagePackObject(true)]
public class BufferEndRequest :
        Cmd
{
    /// <summary>
    /// モジュール種別.
    /// </summary>
    public int buff_type;
}

//-----------------------------

/// <summary>
/// 歩数更新要求.
/// </summary>
[MessagePackObject(true)]
public class BufferBluetoothStep :
        Cmd
{
    /// <summary>
    /// 歩数.
    /// </summary>
    public int steps;
}

/// <summary>
/// バッファー生成要求.
/// </summary>
[MessagePackObject(true)]
public class BuffCreateRequest :
        Cmd
{
    /// <summary>
    /// 部屋ID.
    /// </summary>
    public int room_id;
    /// <summary>
    /// バフID.
    /// </summary>
    public int buff_id;
}


/// <summary>
/// Plain configuration record with no MessagePack attribute; buff_time and time are stored as whole
/// numbers.
/// </summary>
public class CTFBufferConfig
{
    /// <summary>
    /// ステーションのID.
    /// </summary>
    public int id;
    /// <summary>
    /// モジュールのID.
    /// </summary>
    public int buff_id;
    /// <summary>
    /// モジュールの種類.
    /// </summary>
    public int buff_type;
    /// <summary>
    /// モジュールの時間.
    /// </summary>
    public int buff_time;
    /// <summary>
    /// モジュールの名前.
    /// </summary>
    public string buff_name;
    /// <summary>
    /// モジュールの効果の数.
    /// </summary>
    public float buff_number;
    /// <summary>
    /// モジュールの説明.
    /// </summary>
    public string buff_desc;
    /// <summary>
    /// モジュールの状態.
    /// </summary>
    public int buff_state;
    /// <summary>
    /// モジュールの確率.
    /// </summary>
    public int probability;
    /// <summary>
    /// モジュールの変更時間.
    /// </summary>
    public int time;
}

/// <summary>
/// プレーヤーのプレイデータ送信.
/// </summary>
[MessagePackObject(true)]
public class ZenretecPlayLog : Cmd
{
    /// <summary>
    /// タイプ.
    /// </summary>
    public int type;
    /// <summary>
    /// データ.
    /// </summary>
    public int ev;
    /// <summary>
    /// 都市ID
    /// </summary>
    public int city_id;
    /// <summary>
    /// x座標
    /// </summary>
    public float x;
    /// <summary>
    /// y座標
    /// </summary>
    public float y;
    /// <summary>
    /// z座標
    /// </summary>
    public float z;

    /// <summary>
    /// Fixes the command name for every play log; the base constructor has already set worker_area
    /// from the current position.
    /// </summary>
    public ZenretecPlayLog()
    {
        cmd = "WcGame.uploadZenretecPlayLog";
    }
}


//-----------------------------

/// <summary>
/// Zenretec Play 位置情報.
/// </summary>
[MessagePackObject(true)]
public class ZenretecPlayStatusInfo :
        Cmd
{
    /// <summary>
    /// Gets or sets the server_time.
    /// </summary>
    /// <value>The server_time.</value>
    public double server_time;
    /// <summary>
    /// Gets or sets the objects.
    /// </summary>
    /// <value>The objects.</value>
    public ZenretecPlayDTO[] objects;

    ~ZenretecPlayStatusInfo()
    {
        objects = null;
    }

    public override string ToString()
    {
        // objects prints as the array type name, not its contents.
        return string.Format("[ZenretecPlayStatusInfo: server_time={0}, objects={1}]", server_time, objects);
    }
}


/// <summary>
/// Zenretec Play 位置要求.
/// </summary>
[MessagePackObject(true)]
public class ZenretecPlayGetGameStatus :
        Cmd
{
    /// <summary>
    /// Object identifiers to query; the ToString below prints an empty string when this is null.
    /// </summary>
    public string[] objects;

    /// <summary>
    /// Initializes a new instance of the <see cref="ZenretecPlayGetGameStatus"/> class.
    /// </summary>
    public ZenretecPlayGetGameStatus(string cmd, string[] objects)
    {
        this.cmd = cmd;
        this.objects = objects;
    }

    /// <summary>
    /// Initializes a new instance
    /// </summary>
    public ZenretecPlayGetGameStatus()
    {

    }
    public override string ToString()
    {
        return string.Format("[ZenretecPlayGetGameStatus:cmd={0}, objects={1}]", cmd, objects == null ? "" : String.Join(",", objects));
    }
}

/// <summary>
/// Zenretec Play DTO.
/// </summary>
[MessagePackObject(true)]
public class ZenretecPlayDTO :
        Cmd
{

    public bool result;

    /// <summary>
    /// Gets or sets the type of the object.
    /// </summary>
    /// <value>The type of the object.</value>
    public int object_type;
    public ZenretecPlayType ObjectType { get { return (ZenretecPlayType)object_type; } }
    /// <summary>
    /// プレーヤー ID.
    /// </summary>
    public int user_id;
    /// <summary>
    /// Gets or sets the object_id.
    /// </summary>
    /// <value>The object_id.</value>
    public int object_id;
    /// <summary>
    /// Gets or sets the duration.
    /// </summary>
    /// <value>The duration.</value>
    public float duration;
    /// <summary>
    /// Gets or sets the next_pos_x.
    /// </summary>
    /// <value>The next_pos_x.</value>
    public float next_pos_x;
    /// <summary>
    /// Gets or sets the next_pos_y.
    /// </summary>
    /// <value>The next_pos_y.</value>
    public float next_pos_y;
    /// <summary>
    /// Gets or sets the next_pos_z.
    /// </summary>
    /// <value>The next_pos_z.</value>
    public float next_pos_z;

    public float next_pos_vx;
    /// <summary>
    /// Gets or sets the next_pos_vy.
    /// </summary>
    /// <value>The next_pos_vy.</value>
    public float next_pos_vy;
    /// <summary>
    /// Gets or sets the next_pos_vz.
    /// </summary>
    /// <value>The next_pos_vz.</value>
    public float next_pos_vz;

    /// <summary>
    /// Gets or sets the object_pos.
    /// </summary>
    /// <value>The object_pos.</value>
    public int object_pos;

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ZenretecPlayDTO"/> is run.
    /// </summary>
    /// <value><c>true</c> if is run; otherwise, <c>false</c>.</value>
    public bool is_run;
    /// <summary>
    /// Gets or sets the host_time.
    /// </summary>
    /// <value>The host_time.</value>
    public double host_time;
    /// <summary>
    /// 受信したクライアントのオーナーシップ時間
    /// </summary>
    public double join_time;
    /// <summary>
    /// オーナーシップを取得した時間
    /// </summary>
    public double time_use;
    /// <summary>
    /// host_timeをもとにしたオーナーシップの解除時間
    /// </summary>
    public double time_release;

    public ZenretecPlayDTO()
    {

    }

    /// <summary>
    /// offRect becomes next_pos_x/y/z and eulerAngle becomes next_pos_vx/vy/vz, so the "v" fields
    /// carry rotation angles here, not velocity. Example: eulerAngle (0, 90, 0) gives next_pos_vy =
    /// 90. Omitting eulerAngle sends zero rotation.
    /// </summary>
    public ZenretecPlayDTO(string cmd, int user_id, int object_id, float duration, int object_pos, Vector3 offRect, Vector3 eulerAngle = default(Vector3), ZenretecPlayType object_type = ZenretecPlayType.NUll)
    {
        this.cmd = cmd;
        this.user_id = user_id;
        this.object_id = object_id;
        this.duration = duration;
        this.object_pos = object_pos;
        next_pos_x = offRect.x;
        next_pos_y = offRect.y;
        next_pos_z = offRect.z;

        next_pos_vx = eulerAngle.x;
        next_pos_vy = eulerAngle.y;
        next_pos_vz = eulerAngle.z;
        this.object_type = (int)object_type;
    }

    /// <summary>
    /// Leaves the position and angle fields at 0 and object_type at 0; use it for messages where
    /// only identity, duration and slot matter.
    /// </summary>
    public ZenretecPlayDTO(string cmd, int user_id, int object_id, float duration, int object_pos)
    {
        this.cmd = cmd;
        this.user_id = user_id;
        this.object_id = object_id;
        this.duration = duration;
        this.object_pos = object_pos;

    }

    /// <summary>
    /// Rebuilds the position from the three next_pos fields written by the constructor or by
    /// deserialization.
    /// </summary>
    public Vector3 NextPos()
    {
        return new Vector3(next_pos_x, next_pos_y, next_pos_z);
    }
    /// <summary>
    /// Returns the rotation packed into next_pos_vx/vy/vz.
    /// </summary>
    public Vector3 NextEuler()
    {
        return new Vector3(next_pos_vx, next_pos_vy, next_pos_vz);
    }
    public override string ToString()
    {
        // join_time, time_use and time_release are not included in this output.
        return string.Format("[ZenretecPlayDTO: result={0}, object_type={1}, user_id={2}, object_id={3}, duration={4}, next_pos_x={5}, next_pos_y={6}, next_pos_z={7}, next_pos_vx={8}, next_pos_vy={9}, next_pos_vz={10}, object_pos={11}, is_run={12}, host_time={13}]",
            result, object_type, user_id, object_id, duration, next_pos_x, next_pos_y, next_pos_z, next_pos_vx, next_pos_vy, next_pos_vz,object_pos, is_run, host_time);

    }
}

/// <summary>
/// 共通部.
/// </summary>
[MessagePackObject(true)]
public class Cmd
{
    /// <summary>
    /// コマンド.
    /// </summary>
    public string cmd;
    /// <summary>
    /// 処理対象ワーカーエリア.
    /// </summary>
    public int[] worker_area;

    /// <summary>
    /// 通信番号.
    /// </summary>
    public int _c = -1;
    /// <summary>
    /// APIバージョン取っとく.
    /// </summary>
    public int _i = PhpManager.api_version;

    /// <summary>
    /// Every parameterless construction, including each derived message's, runs SetArea() first and
    /// fills worker_area from Zenretec3DControl.pos; subclasses that need a different area must
    /// overwrite it afterwards in their own constructor.
    /// </summary>
    public Cmd()
    {
        SetArea();
    }

    /// <summary>
    /// This overload does not call SetArea, so worker_area stays null until set explicitly.
    /// </summary>
    public Cmd(string cmd)
    {
        this.cmd = cmd;
    }

    public Cmd(string cmd, Map.WorldPos pos)
    {
        this.cmd = cmd;
        SetArea(pos.x, pos.z);
    }

    /// <summary>
    /// Always allocates a fresh two-element array, so a previous worker_area shared elsewhere is
    /// not mutated. Example: SetArea(-2, 5) gives [-2, 5].
    /// </summary>
    public void SetArea(int x, int z)
    {
        worker_area = new int[2];
        worker_area[0] = x;
        worker_area[1] = z;
    }

    /// <summary>
    /// Uses only x and z of the world position; a y component, if any, is not sent.
    /// </summary>
    public void SetArea(Map.WorldPos pos)
    {
        worker_area = new int[2];
        worker_area[0] = pos.x;
        worker_area[1] = pos.z;
    }

    /// <summary>
    /// worker area 設定.
    /// </summary>
    public virtual void SetArea()
    {
        SetArea(Zenretec3DControl.pos);
    }

    /// <summary>
    /// True once a communication number has been assigned (any value of 0 or more).
    /// </summary>
    public bool CheckCount()
    {
        return _c > -1;
    }

    /// <summary>
    /// A count may be assigned only while _c still holds its initial -1; after that it must not be
    /// overwritten.
    /// </summary>
    public bool CanSetCount()
    {
        return _c == -1;
    }
}

/// <summary>
/// ID付きのコマンド.
/// </summary>
[MessagePackObject(true)]
public class IDCmd : Cmd
{
    /// <summary>
    /// ID.
    /// </summary>
    public int id;

    /// <summary>
    /// Explicit parameterless constructor still runs the base SetArea.
    /// </summary>
    public IDCmd() { }
}

/// <summary>
/// ID付きのコマンド.
/// </summary>
[MessagePackObject(true)]
public class UserCmd : Cmd
{
    /// <summary>
    /// ユーザーID.
    /// </summary>
    public int user_id;

    /// <summary>
    /// Same as IDCmd: worker_area is taken from the current position.
    /// </summary>
    public UserCmd() { }
}
