/*
 * Builds and animates a curved, box-shaped band mesh on the MeshFilter of the same object. Create
 * stores the dimensions and lays out a flat, straight strip of rings with four vertices each. It
 * then builds the UVs, normals and a closed triangle list, and hands them to the mesh. Each later
 * Animate call reads the mesh back and eases the arc angle toward the target set through
 * RibbonLength. It bends the rings around a circle with a Gaussian bulge in height, moves the
 * optional icon and writes the vertices back. Create must run before Animate, which reads the mesh
 * that Create prepares.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ribbon : MonoBehaviour
{
	/// <summary>
	/// Number of vertex rings, set to segments + 1 by Create.
	/// </summary>
	private int rings;
	private int segments;
	private float radius;
	private float width;
	private float height;
	
	private float bulgeHeight;
	private float bulgeWidth;
	
	
	private Mesh myMesh;
	private Vector3[] verts;
	private Vector2[] uvs;
	private Vector3[] norms;
	private int[] tris;
	
	private float[] noise;
	
	// final values
	
	private float halfW;
	private float halfH;
	private float segmentW;
	private float fanSpeed;
	/// <summary>
	/// Arc angle in radians that the band eases toward. It is set by RibbonLength, or by Create
	/// when bulgeWidth is not positive.
	/// </summary>
	private float targetTheta;
	
	// current values in animation
	private float yOffset;
	/// <summary>
	/// Arc angle in radians the band currently spans. Animate steps it toward targetTheta.
	/// </summary>
	private float myTheta;
	
	void Start () {
	}	
	
	/*Length */
	public float RibbonLength
	{
		get
		{
			// Inverse of the setter: divides the angle by 120 degrees in radians, so 2.094 rad
			// reads back as 1.
			return targetTheta / (120.0f * Mathf.PI / 180.0f);
		}
		set
		{
			// Maps a length fraction to an arc angle where 1 means 120 degrees. A value of 0.5
			// gives about 1.047 rad and 1 gives about 2.094 rad.
			targetTheta = value * 120.0f * Mathf.PI / 180.0f;
		}
	}
	   
    // Must be called AFTER the mesh has been inited
    public float Height
    {
        // Holds the bulge offset that Animate computed for the last ring on its latest call, so it
        // reads 0 until Animate has run.
        get { return yOffset; }
    }
	
	public void Create(int inSegments, float inRadius, float inWidth, float inHeight, float inBulgeHeight, float inBulgeWidth)
	{
		segments = inSegments;
		radius = inRadius;
		width = inWidth;
		height = inHeight;
		bulgeHeight = inBulgeHeight;
		if(inBulgeWidth > 0.0f)
		{
			bulgeWidth = inBulgeWidth;
		}
		else
		{
			// The literal equals 120 degrees in radians, the angle that RibbonLength = 1 would
			// set. In this branch bulgeWidth keeps whatever value it already had.
			targetTheta = 2.0943951f;    
		}
		// The starting arc angle is the band width measured along the radius, so the band opens
		// from a short stub. With width 10 and radius 135 it starts near 0.074 rad.
		myTheta = width / radius;
		
		myMesh = GetComponent<MeshFilter>().mesh;
		myMesh.Clear();
		// There is one more ring than segments so that both ends have a ring: 20 segments give 21
		// rings and 84 vertices.
		rings = segments + 1;
		
		halfW = width * 0.5f;
		halfH = height * 0.5f;
		segmentW = width / segments;
		
		verts = new Vector3[4 * rings];
		norms = new Vector3[4 * rings];
		uvs = new Vector2[verts.Length];
		// BuildTris assigns a new array through its ref parameter that holds 12 + 24 * segments
		// indices, which is 492 for 20 segments.
		tris = new int[segments* 8 * 3];
		noise = new float[rings];

		
		BuildVerts(ref verts);
		BuildUVs(ref uvs);
		BuildNorms(ref norms);
		BuildTris(ref tris);
		
		myMesh.vertices = verts;
		myMesh.uv = uvs;
		myMesh.normals = norms;
		myMesh.triangles = tris;
		myMesh.Optimize();
	}
		
	/// <summary>
	/// Lays out a straight box strip along x, starting at -halfW and advancing segmentW per ring.
	/// Slots 0 and 1 are the top and bottom at z = +halfW, and slots 2 and 3 are the top and bottom
	/// at z = -halfW. BuildTris, BuildUVs and Animate all rely on this slot order; Animate turns
	/// slots 0/1 into the inner edge and slots 2/3 into the outer edge.
	/// </summary>
	void BuildVerts(ref Vector3[] verts)
	{
		float x = -halfW;
		float y = halfH;
		float z = halfW;
		
		for(int i=0; i < verts.Length; i+=4)
		{
			verts[i] = new Vector3(x, y, z);
			verts[i+1] = new Vector3(x, -y, z);
			verts[i+2] = new Vector3(x, y, -z);
			verts[i+3] = new Vector3(x, -y, -z);
			
			x += segmentW;
		}
	}
	
	/// <summary>
	/// u runs from 0 to 1 along the strip, since x reaches width at the last ring. v separates the
	/// four edges: slot 2 gets 0, slot 0 gets 0.25, slot 1 gets 0.75 and slot 3 gets 1.
	/// </summary>
	void BuildUVs(ref Vector2[] uvs)
	{
		float x = 0.0f;
		
        for (int i = 0; i < uvs.Length; i+=4)
        {
			uvs[i+2] = new Vector2(x/width, 0);
			uvs[i] = new Vector2(x/width, 0.25f);
			uvs[i+1] = new Vector2(x/width, 0.75f);
			uvs[i+3] = new Vector2(x/width, 1);
			x += segmentW;
        }
	}
	
	/// <summary>
	/// Each vertex gets a diagonal unit normal pointing toward its own corner; 0.7071 is about
	/// 1/sqrt(2). Animate later replaces these through RecalculateNormals.
	/// </summary>
	void BuildNorms(ref Vector3[] norms)
	{
		for (int i = 0; i < norms.Length; i+=4)
		{
			norms[i] = new Vector3(0, 0.7071f, 0.7071f);
			norms[i+1] = new Vector3(0, -0.7071f, 0.7071f);
			norms[i+2] = new Vector3(0, 0.7071f, -0.7071f);
			norms[i+3] = new Vector3(0, -0.7071f, -0.7071f);
		}		
	}
	
	void BuildTris(ref int[] tris)
	{
		List<int> newTris = new List<int>();
		
		// Index of the final vertex, so last - 3 through last is the final ring.
		int last = verts.Length - 1;
        // The first two triangles cap the start ring (vertices 0 to 3) and the next two cap the
        // end ring, closing the tube at both ends.
        newTris.Add(2);
        newTris.Add(1);
        newTris.Add(3);

        newTris.Add(2);
        newTris.Add(0);
        newTris.Add(1);

        newTris.Add(last - 3);
        newTris.Add(last);
        newTris.Add(last - 2);

        newTris.Add(last - 3);
        newTris.Add(last - 1);
        newTris.Add(last);

        // Runs once per segment: with 4 * (segments + 1) vertices, the bound stops after i = 4 *
        // (segments - 1). Each pass joins one ring to the next with four quads of two triangles
        // each: the 0-1 side, the 0-2 top, the 2-3 side and the 1-3 bottom.
        for (int i = 0; i < verts.Length - 5; i += 4)
        {
            newTris.Add(i);
            newTris.Add(i + 5);
            newTris.Add(i + 1);

            newTris.Add(i);
            newTris.Add(i + 4);
            newTris.Add(i + 5);

            newTris.Add(i + 2);
            newTris.Add(i + 4);
            newTris.Add(i);

            newTris.Add(i + 2);
            newTris.Add(i + 6);
            newTris.Add(i + 4);

            newTris.Add(i + 3);
            newTris.Add(i + 6);
            newTris.Add(i + 2);

            newTris.Add(i + 3);
            newTris.Add(i + 7);
            newTris.Add(i + 6);

            newTris.Add(i + 1);
            newTris.Add(i + 7);
            newTris.Add(i + 3);

            newTris.Add(i + 1);
            newTris.Add(i + 5);
            newTris.Add(i + 7);
        }
        tris = newTris.ToArray();		
	}
	
	// The speed parameters nee to be passed through every Update call
	// it is universal
	public void Animate(float dt, float speed, float bounceIntensity, float bounceSpeed)
	{
		// Steps the angle toward the target by speed * dt. If a step crosses the target, the
		// opposite check in the same call moves it back. The angle therefore settles within one
		// step of targetTheta rather than landing on it exactly.
		if (myTheta > targetTheta)
		{
			myTheta -= speed * dt;
		}
		
		if (myTheta < targetTheta)
		{
			myTheta += speed * dt;
		}
		
		// Rings are spread evenly over the current arc, centred on angle 0 (the +z direction).
		// With myTheta 2.094 and 20 segments, they run from -1.047 to 1.047 in steps of about
		// 0.105 rad.
		float deltaTheta = myTheta / segments;
	    float currentTheta = -(myTheta * 0.5f);		
		// Sine wobble added to the bulge height. It is driven by global time, so ribbons given the
		// same bounceSpeed bob in phase.
		float bounceValue = bounceIntensity * Mathf.Sin(Time.time * bounceSpeed);
		
		// Reads the current arrays back from the mesh. Only the vertices are changed, and all four
		// arrays are written back at the end.
		verts = myMesh.vertices;
		uvs = myMesh.uv;
		norms = myMesh.normals;
		tris = myMesh.triangles;

		for(int i = 0; i < verts.Length; i+=4)
		{
				float sin = Mathf.Sin(currentTheta);
				float cos = Mathf.Cos(currentTheta);
				
				if (targetTheta > 0)
				{
					// Gaussian bulge centred on the middle of the arc. The peak scales with how
					// far the arc has opened (myTheta / targetTheta) plus the bounce, then falls
					// off with angle. With bulgeWidth 0.25, a ring at 0.25 rad gets exp(-0.5),
					// about 61% of the peak.
					yOffset = ((((myTheta / targetTheta) * bulgeHeight) + bounceValue)) * Mathf.Exp(-((currentTheta * currentTheta)/(2*bulgeWidth*bulgeWidth)));
				}
				else
				{
					yOffset = 0.0f;
				}
				
				// Slots 0 and 1 sit on the inner circle at radius, and slots 2 and 3 on the outer
				// circle at radius + width. Each pair is split by the band height around the bulge
				// offset.
				verts[i].x = radius * sin;
				verts[i].y = yOffset + halfH;
				verts[i].z = radius * cos;
				
				verts[i + 1].x = radius * sin;
				verts[i + 1].y = yOffset - halfH;
				verts[i + 1].z = radius * cos;
				
				verts[i + 2].x = (radius + width) * sin;
				verts[i + 2].y = yOffset + halfH ;
				verts[i + 2].z = (radius + width) * cos;
				
				verts[i + 3].x = (radius + width) * sin;
				verts[i + 3].y = yOffset - halfH ;
				verts[i + 3].z = (radius + width) * cos;
					
				currentTheta += deltaTheta;

		}
		
	    // Set up the icon stuff
	    if (iconObject != null && (myTheta / targetTheta > 0))
	    {
	    	// Shown while the arc is open and placed at world (0, yOffset, radius). yOffset here
	    	// is the last ring's value, the end of the arc, and the icon takes the ribbon's
	    	// rotation.
	    	iconObject.SetActiveRecursively(true);
	    	iconObject.transform.rotation = Quaternion.identity;
	    	iconObject.transform.position = Vector3.zero;
	    	iconObject.transform.rotation = transform.rotation;
	    	iconObject.transform.position = new Vector3(0, yOffset , radius );
	    	
	    }
	    else if (iconObject != null)
	    {
	    		iconObject.SetActiveRecursively(false);
	    }
	    
		myMesh.vertices = verts;
		myMesh.uv = uvs;
		myMesh.triangles = tris;
		// Normals are rebuilt from the bent geometry, replacing the diagonal ones from BuildNorms.
		myMesh.RecalculateNormals();
	
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Optional object that Animate shows, hides and positions; it may be left null.
	/// </summary>
	public GameObject iconObject;
}
