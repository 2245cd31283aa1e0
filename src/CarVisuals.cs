/*
 * Drives the visible wheels, tyre particles, brake glow and radar marker of a four-wheeled car
 * from its physics wheels. Start must run before FixedUpdate. It builds one WheelVisualData per
 * wheel in FL, FR, RL, RR order from CarControl and spawns surface particles under each particle
 * pivot. Each physics step DoWheelPosition places, steers and spins every wheel. FixedUpdate then
 * sets the drift flag from the wheel states and adds to the hits counter, both in LevelManager.
 * Offroad collisions block drift scoring until one second after the last contact.
 */
using UnityEngine;




public class CarVisuals : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer kasa;

    /// <summary>
    /// Per-wheel state. Index 0 to 3 is FL, FR, RL, RR, as built in Start.
    /// </summary>
    [System.Serializable]
    public class WheelVisualData
    {
        public int wheelInd;
        public string wheelName;

        public Vector3 wheelVelocity = Vector3.zero;
        public Vector3 groundSpeed = Vector3.zero;
        /// <summary>
        /// Car-local sideways distance from the wheel collider to the visual pivot, measured once
        /// in Start. It is added back along transform.right whenever the pivot is placed.
        /// </summary>
        public float colliderOffset;
        public float steerVal;
        public Transform pivot;
        public Transform wheelMesh;

        public CarWheel carWheel;
        /// <summary>
        /// Radians per second. DoWheelPosition converts it to degrees to spin the mesh.
        /// </summary>
        public float angularVelocity;

        public float lastSuspensionForce;
        public float suspensionStress;

        public GameObject asphaltParticleGo;
        public GameObject levelParticleGo;
        public ParticleSystem asphaltParticle;
        public ParticleSystem levelParticle;

        public float skidValue;
    }


    /// <summary>
    /// These arrays and particlePivots are indexed in the same FL, FR, RL, RR order as the CarWheel
    /// array in Start, and need at least four entries.
    /// </summary>
    [SerializeField]
    private Transform[] pivots = new Transform[4];
    [SerializeField]
    private Transform[] meshes = new Transform[4];

    [SerializeField]
    private Transform[] particlePivots = new Transform[4];

    /// <summary>
    /// Unscaled world distance. A grounded wheel sinks this far into the ground, and an airborne
    /// wheel drops this far past full suspension travel.
    /// </summary>
    [SerializeField]
    private float wheelGroundedBias = 0.02f;

    [HideInInspector]
    public Vector3 wheelRot;
    [HideInInspector]
    public float spinRateFL, spinRateFR, spinRateRL, spinRateRR;
    [HideInInspector]
    public float skidValueFL, skidValueFR, skidValueRL, skidValueRR;



    private CarControl m_Car;
    private WheelVisualData[] m_wheelData;

    private Transform myTransform;

    private float particleTime;

    

    /// <summary>
    /// One copy of each is shared by all four wheels, so a wheel's alpha fade starts from whatever
    /// alpha the previous wheel left.
    /// </summary>
    private Color asphaltColor, levelColor;

    private Transform radarObj;

    /// <summary>
    /// Ground tag under the last wheel that reported a ground hit this step; later wheels overwrite
    /// it.
    /// </summary>
    [HideInInspector]
    public string zemin;
    

    /// <summary>
    /// Cleared by Offroad collisions and set back by OpenDrift.
    /// </summary>
    bool canDrift = true;

    float lastParticleTime = 0.33f;

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        // Reading .material gives this renderer its own material instance, so the cube map and
        // brake glow affect only this car.
        kasa.material.SetTexture("_CubeMap", LevelManager.Instance.cubeMap);
        radarObj = LevelManager.Instance.playerRadarObj;
        // Only the alpha of these cached start colors changes later. Rear-wheel level particles
        // also take their color from entry 0.
        if (LevelManager.Instance.asphaltParticle)asphaltColor = LevelManager.Instance.asphaltParticle.GetComponent<ParticleSystem>().startColor;
        if (LevelManager.Instance.levelParticle.Length > 0)levelColor = LevelManager.Instance.levelParticle[0].GetComponent<ParticleSystem>().startColor;
        
        m_Car = GetComponent<CarControl>();

        CarWheel[] thisCarWheels = new CarWheel[] { m_Car.WheelFL, m_Car.WheelFR, m_Car.WheelRL, m_Car.WheelRR };
        m_wheelData = new WheelVisualData[4];

        for (int i = 0; i < 4; i++)
        {
            m_wheelData[i] = new WheelVisualData();
            m_wheelData[i].pivot = pivots[i];
            m_wheelData[i].wheelMesh = meshes[i];
            m_wheelData[i].carWheel = thisCarWheels[i];
            // InverseTransformDirection ignores scale. If the pivot sits 0.1 units further to the
            // car's right than the collider, the offset is 0.1.
            m_wheelData[i].colliderOffset = myTransform.InverseTransformDirection(pivots[i].position - thisCarWheels[i].transform.position).x;
            m_wheelData[i].wheelInd = i;
            m_wheelData[i].wheelName = m_wheelData[i].carWheel.gameObject.name;

            GameObject levelParticle = null;
            // Front wheels (0, 1) use level particle 0 and rear wheels use particle 1, so the
            // array needs at least two entries.
            if(i<2){
                levelParticle = LevelManager.Instance.levelParticle[0];
            }
            else{
                levelParticle = LevelManager.Instance.levelParticle[1];
            }
            GameObject levelGo = NGUITools.AddChild(particlePivots[i].gameObject, levelParticle);
            // The prefab's own local rotation is reapplied to the spawned child.
            levelGo.transform.localRotation = levelParticle.transform.localRotation;
            m_wheelData[i].levelParticleGo = levelGo;
            m_wheelData[i].levelParticle = levelGo.GetComponent<ParticleSystem>();


            GameObject asphaltGo = NGUITools.AddChild(particlePivots[i].gameObject, LevelManager.Instance.asphaltParticle);
            asphaltGo.transform.localRotation = LevelManager.Instance.asphaltParticle.transform.localRotation;
            m_wheelData[i].asphaltParticleGo = asphaltGo;
            m_wheelData[i].asphaltParticle = asphaltGo.GetComponent<ParticleSystem>();
        }
    }


    void LateUpdate()
    {
        if(radarObj){
            // Keeps the marker's height and follows only the car's ground position and yaw.
            radarObj.position = new Vector3(myTransform.position.x, radarObj.position.y, myTransform.position.z);
            Vector3 eu = radarObj.eulerAngles;
            eu.y = myTransform.eulerAngles.y;
            radarObj.eulerAngles = eu;
        }
    }

    void FixedUpdate()
    {
        float lSteerInput = m_Car.getSteerL();
        float rSteerInput = m_Car.getSteerR();

        wheelRot = meshes[0].eulerAngles;

        // Only the front wheels steer, each with its own angle.
        m_wheelData[0].steerVal = lSteerInput;
        m_wheelData[1].steerVal = rSteerInput;
        m_wheelData[2].steerVal = 0;
        m_wheelData[3].steerVal = 0;

        // Copied before the DoWheelPosition loop, so these values lag one physics step behind the
        // meshes.
        spinRateFL = m_wheelData[0].angularVelocity;
        spinRateFR = m_wheelData[1].angularVelocity;
        spinRateRL = m_wheelData[2].angularVelocity;
        spinRateRR = m_wheelData[3].angularVelocity;

        skidValueFL = m_wheelData[0].skidValue;
        skidValueFR = m_wheelData[1].skidValue;
        skidValueRL = m_wheelData[2].skidValue;
        skidValueRR = m_wheelData[3].skidValue;

        for (int i = 0; i < 4; i++)
        {
            DoWheelPosition(m_wheelData[i]);
        }




        if(m_Car.brakePressed){
            // The glow turns on only while braking above 1 unit/s (sqrMagnitude > 1) and not in
            // gear -1.
            if(m_Car.rigidbody.velocity.sqrMagnitude > 1f && m_Car.gearInput != -1){
                kasa.material.SetFloat("_ColorValue", 10f);
            }
            else{
                kasa.material.SetFloat("_ColorValue", 0f);
            }
        } 
        else{
            kasa.material.SetFloat("_ColorValue", 0f);
        } 





        // Set if any wheel entry is true. It is written before the state check, so it stays
        // current even when scoring is off.
        bool isDrifting = false;
        foreach (var item in LevelManager.Instance.wheelDrifting)
        {
            if (item.Value) {
                isDrifting = true;
                break;
            }
        }
        LevelManager.Instance.isDrifting = isDrifting;

        // Scoring runs only in GameStart, and in TimeTrial only once the timer has started.
        if(LevelManager.Instance.gameState != LevelState.GameStart || (GameManager.Instance.gameMode == GameMode.TimeTrial && !Timer.Instance.raceStarted))
        return;
        
        if (LevelManager.Instance.isDrifting)
        {
            if (canDrift)
            {
                HitText.Instance.Show();
                // With a 0.02 s step, t is 0.1, Lerp gives 10.9 and floor adds 10 per step. t
                // clamps at 1, so at most 100 is added.
                float hit = Mathf.Lerp(1f, 100f, Time.deltaTime * 5f);
                LevelManager.Instance.hits += Mathf.Floor(hit);
            }
            else
            {
                // During the Offroad penalty the shared flag is forced off for the rest of the
                // frame.
                LevelManager.Instance.isDrifting = false;
            }

        }
    }

    /// <summary>
    /// Positions, steers and spins one wheel's visuals and sets its particle colors from the
    /// surface under it.
    /// </summary>
    void DoWheelPosition(WheelVisualData wheelData)
    {
        CarWheel carWheel = wheelData.carWheel;
        Transform wheelTransform = wheelData.pivot;
        float userSteerInput = wheelData.steerVal;



        Vector3 wheelPosition = Vector3.zero;
        bool isWheelGrounded = false;
        float maxExtension, actualExtension, groundSpeed;
        WheelCollider wheelCollider = carWheel.getWheelCollider();
        if (wheelCollider == null)
        { return; }
        RaycastHit raycastHit = new RaycastHit();
        // Casts from the collider origin down by the scaled suspension travel plus radius, so a
        // hit means the tyre can touch ground.
        if (Physics.Raycast(carWheel.transform.position, -carWheel.transform.up, out raycastHit, (wheelCollider.suspensionDistance + wheelCollider.radius) * carWheel.transform.lossyScale.y))
        {
            // The pivot centre sits one scaled radius above the hit point, minus the bias, then
            // shifted sideways by the collider offset.
            wheelPosition = raycastHit.point + (carWheel.transform.up * ((wheelCollider.radius * carWheel.transform.lossyScale.y) - wheelGroundedBias)) + (transform.right * wheelData.colliderOffset);
            isWheelGrounded = true;
        }

        if (isWheelGrounded)
        {
            wheelTransform.position = wheelPosition;
        }
        else
        {
            // Airborne: the wheel hangs at full scaled suspension extension plus the bias.
            wheelTransform.position = carWheel.transform.position - (carWheel.transform.up * ((wheelCollider.suspensionDistance * carWheel.transform.lossyScale.y) + wheelGroundedBias)) + (transform.right * wheelData.colliderOffset);
        }

        Vector3 localEuler = wheelTransform.localEulerAngles;
        // The steer input is added directly to the collider's local yaw, in degrees.
        localEuler.y = carWheel.transform.localEulerAngles.y + userSteerInput;
        localEuler.z = carWheel.transform.localEulerAngles.z;
        wheelTransform.localEulerAngles = localEuler;

        var wheelHit = new WheelHit();
        // Surface, particle and spin logic uses the collider's own ground hit, not the raycast
        // above.
        if (wheelCollider.GetGroundHit(out wheelHit))
        {
            

            zemin = wheelHit.collider.tag;
            
            // Velocity relative to the ground, subtracting a moving ground body's velocity.
            wheelData.wheelVelocity = GetComponent<Rigidbody>().GetPointVelocity(wheelHit.point);
            if (wheelHit.collider.attachedRigidbody)
            {
                wheelData.wheelVelocity -= wheelHit.collider.attachedRigidbody.GetPointVelocity(wheelHit.point);
            }

            if(zemin != "Untagged"){
                 if(zemin != "Asfalt"){
                    wheelData.asphaltParticleGo.SetActive(false);
                    wheelData.levelParticleGo.SetActive(true);
                    // Speed 10 gives 100, times 0.8 is 80, so alpha is about 0.31. The clamp comes
                    // before the 0.8, so alpha tops out at 0.8.
                    float intensity = Mathf.Abs(wheelData.wheelVelocity.sqrMagnitude);
                    intensity = Mathf.Clamp(intensity, 0, 255);
                    levelColor.a = Mathf.InverseLerp(0f,255f,intensity * .8f);
                    wheelData.levelParticle.startColor = levelColor;

                   
                }
                else{
                    wheelData.levelParticleGo.SetActive(false);
                    float intensity = Mathf.Abs(wheelHit.sidewaysSlip);
                    // Smoke shows above a sideways slip of 5. Slip 20 gives 70/255, about 0.27.
                    // Below 5 the alpha only eases down, and the object stays active.
                    if(intensity > 5f){
                        wheelData.asphaltParticleGo.SetActive(true);
                        intensity = Mathf.Clamp(intensity, 0, 255);
                        asphaltColor.a = Mathf.InverseLerp(0f,255f,intensity * 3.5f);
                        wheelData.asphaltParticle.startColor = asphaltColor;
                    }
                    else{
                        // Each step removes deltaTime*5 of the remaining alpha, which is 10% at a
                        // 0.02 s step.
                        asphaltColor.a = Mathf.Lerp(asphaltColor.a, 0f, Time.deltaTime * 5f);
                        wheelData.asphaltParticle.startColor = asphaltColor;
                    }
                    
                }
            }
            else{
                levelColor.a = Mathf.Lerp(levelColor.a, 0f, Time.deltaTime * 5f);
                wheelData.levelParticle.startColor = levelColor;

                asphaltColor.a = Mathf.Lerp(asphaltColor.a, 0f, Time.deltaTime * 5f);
                wheelData.asphaltParticle.startColor = asphaltColor;
            }

            // Local velocity in the pivot frame with vertical speed removed; z is forward rolling
            // speed.
            wheelData.groundSpeed = wheelData.pivot.transform.InverseTransformDirection(wheelData.wheelVelocity);
            wheelData.groundSpeed.y = 0;

            float peakSlip = carWheel.getForwardPeakSlip();
            float maxSlip = carWheel.getForwardMaxSlip();

            float motorInput = carWheel.motorInput;
            float brakeInput = carWheel.brakeInput;
            float effectiveInput = Mathf.Abs(motorInput) - Mathf.Max(brakeInput);
            if (effectiveInput >= 0)
            {
                // Throttle beyond peak slip makes the mesh spin faster than the ground. Motor 1,
                // brake 0, peak 0.4 and forward speed 5 give 5.6, negated for reverse motor input.
                float slipDiff = effectiveInput - peakSlip;
                if (slipDiff > 0)
                {
                    groundSpeed = Mathf.Abs(wheelData.groundSpeed.z) + slipDiff;
                    if (motorInput < 0)
                    {
                        groundSpeed = -groundSpeed;
                    }
                }
                else
                {
                    groundSpeed = wheelData.groundSpeed.z;
                }
            }
            else
            {
                // Braking scales the spin down. With maxSlip 1, peakSlip 0.4 and effective -0.7, t
                // is 0.5, giving half speed; a net brake at or beyond maxSlip gives 0.
                maxExtension = Mathf.InverseLerp(maxSlip, peakSlip, -effectiveInput);
                groundSpeed = wheelData.groundSpeed.z * maxExtension;
            }
            // Angular speed is linear speed over the scaled radius: 5.6 / 0.35 = 16 rad/s.
            wheelData.angularVelocity = groundSpeed / (wheelCollider.radius * carWheel.transform.lossyScale.y);
            
        }
        else
        {
            levelColor.a = Mathf.Lerp(levelColor.a, 0f, Time.deltaTime * 5f);
            wheelData.levelParticle.startColor = levelColor;

            asphaltColor.a = Mathf.Lerp(asphaltColor.a, 0f, Time.deltaTime * 5f);
            wheelData.asphaltParticle.startColor = asphaltColor;

            // Airborne wheels use the collider rpm. Times 6 gives degrees per second (360/60),
            // converted here to radians.
            wheelData.angularVelocity = wheelCollider.rpm * 6 * Mathf.Deg2Rad;
        }

        // Spins the mesh about its local x axis by this step's angle in degrees.
        wheelData.wheelMesh.Rotate((Mathf.Rad2Deg * wheelData.angularVelocity) * Time.deltaTime, 0, 0);
    }

    void OnCollisionEnter(Collision col){
        // Cancels any pending restore, blocks drifting, reports the failure and schedules
        // OpenDrift one second later.
        if (col.gameObject.tag == "Offroad")
            { 
                CancelInvoke("OpenDrift"); 
                canDrift = false; 
                HitText.Instance.DriftFailed(); 
                Invoke("OpenDrift", 1f); 
            }

    }
    void OnCollisionStay(Collision col){
        // Repeats every contact step, so the one-second restore counts from the last Offroad
        // contact.
        if (col.gameObject.tag == "Offroad"){
            CancelInvoke("OpenDrift");
            canDrift = false;
            HitText.Instance.DriftFailed();
            Invoke("OpenDrift", 1f);
        }

    }
    void OpenDrift(){
        canDrift = true;
    }
}
