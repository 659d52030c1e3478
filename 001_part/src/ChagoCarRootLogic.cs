/*
 * Builds and slowly spins the 3D preview car under this object. Start loads the prefab for myCarID
 * and the last selected model, and gives upgraded cars a toon shader. Every frame, LateUpdate
 * compares the cached indexes with AppGlobal, and on any difference it starts TaskChangeCar. That
 * task destroys the "objectCar" child and loads the new prefab. It then applies the toon shader
 * and plays the animation for upgraded cars, or applies a gray shader for the others.
 */
using UnityEngine;
using System.Collections;

public class ChagoCarRootLogic : MonoBehaviour {

    /// <summary>
    /// Car and model currently shown; a mismatch with AppGlobal triggers a rebuild.
    /// </summary>
    private int indexCar;
    private int indexModel;
	
    /// <summary>
    /// Loaded once and reused as _ShadowSampler on every toon material.
    /// </summary>
    private Texture textureToonShadow;

    void Start() {
        // Restores the last model choice before indexModel caches it, so the first LateUpdate sees
        // no change.
        AppGlobal.self.SelectModel = AppGlobal.self.selectModelLast;
        textureToonShadow = Resources.Load("AppGlobal/LantarelToonShadow") as Texture;

        indexCar = AppGlobal.self.myCarID;
        indexModel = AppGlobal.self.SelectModel;

        if (indexCar >= 0) {
            // The two numbers are joined directly: car 3 with model 1 loads "Chago/Car/Car31".
            string path = "Chago/Car/Car" + indexCar + "" + indexModel;
            GameObject objectCar = Instantiate(Resources.Load(path)) as GameObject;
            // TaskChangeCar finds the current car by this name in order to destroy it.
            objectCar.name = "objectCar";
            objectCar.transform.parent = transform;

            SetBallon(objectCar);

            if (AppGlobal.self.IsUpgradedCar(indexCar) == true) {
                // GameObject.Find searches every active object in the scene by name, not only this
                // car, and returns the first match.
                GameObject body = GameObject.Find("Body");
                // The texture is read before the shader swap so it can be set again afterwards,
                // and acc gets the Body texture too.
                Texture tex = body.GetComponent<Renderer>().material.GetTexture("_MainTex");
                if(body) {
                    body.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                    body.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                    body.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
                }
                GameObject acc = GameObject.Find("acc");
                if (acc) {
                    acc.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                    acc.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                    acc.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
                }
                objectCar.GetComponent<Animation>().Play();
            }
        }
    }

    void LateUpdate() {
        if (indexCar != AppGlobal.self.myCarTempID || indexModel != AppGlobal.self.SelectModel) {
            // Everything before the first yield runs inside StartCoroutine, so the indexes are
            // updated at once and later frames do not start another task during the wait. A car
            // switch while indexModel is nonzero sets SelectModel to 0 without updating
            // indexModel, so the next frame starts a second task that adopts model 0 and rebuilds
            // the car again.
            StartCoroutine("TaskChangeCar");
        }

        // Turns 10 degrees per second about the vertical axis, independent of frame rate.
        transform.Rotate(Vector3.up * Time.deltaTime * 10);
    }

    IEnumerator TaskChangeCar() {

        // A car change wins over a model change and resets the model choice to 0.
        if (indexCar != AppGlobal.self.myCarTempID) {
            indexCar = AppGlobal.self.myCarTempID;
            AppGlobal.self.SelectModel = 0;
        } else {
            indexModel = AppGlobal.self.SelectModel;
        }

        yield return new WaitForSeconds(0.1f);

        // FindChild looks only at direct children. DestroyImmediate removes the old car at once,
        // so the GameObject.Find calls below cannot return its parts, which a deferred Destroy
        // would leave findable until the frame ends.
        Transform transformCar = transform.FindChild("objectCar");
        if (transformCar) {
            DestroyImmediate(transformCar.gameObject);
        }

		// Every new car starts from the same 230-degree heading before the spin resumes.
		transform.localRotation = Quaternion.Euler( 0.0f, 230.0f, 0.0f );

        string path = "Chago/Car/Car" + indexCar + "" + indexModel;
        GameObject objectCar = Instantiate(Resources.Load(path)) as GameObject;
        objectCar.name = "objectCar";
        objectCar.transform.parent = transform;

        SetBallon(objectCar);

        if (AppGlobal.self.IsUpgradedCar(indexCar) == true) {
            GameObject body = GameObject.Find("Body");
            // Reading sharedMaterial here does not create a material instance just to get the
            // texture.
            Texture tex= body.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex");
            if (body) {
                body.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                body.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                body.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);

            }
            // The Body texture is applied to acc and to all four tires as well.
            GameObject acc = GameObject.Find("acc");
            if (acc) {
                acc.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                acc.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                acc.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
            }
            GameObject tire_FL = GameObject.Find("Tire_FL");
            if (tire_FL) {
                tire_FL.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                tire_FL.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                tire_FL.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
            }
            GameObject tire_FR = GameObject.Find("Tire_FR");
            if (tire_FR) {
                tire_FR.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                tire_FR.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                tire_FR.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
            }
            GameObject tire_RL = GameObject.Find("Tire_RL");
            if (tire_RL) {
                tire_RL.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                tire_RL.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                tire_RL.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
            }
            GameObject tire_RR = GameObject.Find("Tire_RR");
            if (tire_RR) {
                tire_RR.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
                tire_RR.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                tire_RR.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", textureToonShadow);
            }

            objectCar.GetComponent<Animation>().Play();
        } else {

            // Cars that are not upgraded get the gray shader, with no shadow sampler and no
            // animation.
            GameObject body = GameObject.Find("Body");
            Texture tex = body.GetComponent<Renderer>().material.GetTexture("_MainTex");
            if (body) {
                body.GetComponent<Renderer>().material.shader = Shader.Find("Dallatra/Gray");
                body.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }
            GameObject acc = GameObject.Find("acc");
            if (acc) {
                acc.GetComponent<Renderer>().material.shader = Shader.Find("Dallatra/Gray");
                acc.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }
            GameObject tire_FL = GameObject.Find("Tire_FL");
            if (tire_FL) {
                tire_FL.GetComponent<Renderer>().material.shader = Shader.Find("Dallatra/Gray");
                tire_FL.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }
            GameObject tire_FR = GameObject.Find("Tire_FR");
            if (tire_FR) {
                tire_FR.GetComponent<Renderer>().material.shader = Shader.Find("Dallatra/Gray");
                tire_FR.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }
            GameObject tire_RL = GameObject.Find("Tire_RL");
            if (tire_RL) {
                tire_RL.GetComponent<Renderer>().material.shader = Shader.Find("Dallatra/Gray");
                tire_RL.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }
            GameObject tire_RR = GameObject.Find("Tire_RR");
            if (tire_RR) {
                tire_RR.GetComponent<Renderer>().material.shader = Shader.Find("Dallatra/Gray");
                tire_RR.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }

            // Only the gray car's own rotation is reset, so it lines up with the root's heading.
            objectCar.transform.localRotation = Quaternion.identity;
        }
    }

    private void SetBallon(GameObject parent) {
    }
}
