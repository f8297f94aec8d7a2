/*
 * Drives a game scene where the player builds an item in three gated steps: pick one of five
 * shapes in the form panel, apply four colour layers in the jele panel, then pick one of three
 * decorations in the ukr panel. InitGui hides every result sprite, leaves only b_1 clickable and
 * wires all handlers, but each panel's own handlers are assigned only when its step button is
 * clicked. Progress lives in sprite alphas, collider flags, the sprite names shown by the carousel
 * objects, and the counter s. The end flag switches the back action from pausing to loading the
 * Menu scene.
 */
using UnityEngine;

public class Game : MScene 
{
	/// <summary>
	/// Prefab instantiated by showPause; a new copy is created on each call unless MPause.shown is
	/// already set.
	/// </summary>
	public GameObject pause;
	/// <summary>
	/// Prefab instantiated by showFinish, which expects an MFinish component on it whose label
	/// receives the text.
	/// </summary>
	public GameObject finish;
	/// <summary>
	/// When true, InitGui finishes with distribToLayer, after every handler has been assigned.
	/// </summary>
	public bool sortByLayer = true;
	/// <summary>
	/// Panel for the shape step; it is active from a b_1 click until a shape is confirmed on the
	/// vibor_1 carousel.
	/// </summary>
	public GameObject form;
	/// <summary>
	/// Panel for the decoration step, activated by b_3 and deactivated by the galka click.
	/// </summary>
	public GameObject ukr;
	/// <summary>
	/// Panel for the colour step, activated by b_2 and deactivated by the galka click.
	/// </summary>
	public GameObject jele;
	/// <summary>
	/// Number of colour layers completed so far, incremented by the callbacks first1 through four5.
	/// It picks which callback set the next apparatus click uses: 0 selects first, 1 sec, 2 tri and
	/// 3 four. Nothing in this class sets it back; the res button reloads the scene instead.
	/// </summary>
	public int s;
	/// <summary>
	/// Set by the galka click when the round is over; OnBackClick reads it to choose between
	/// pausing and loading the Menu scene.
	/// </summary>
	public bool end;
	
	// initialize the GUI
	protected override void InitGui() 
	{
		// always call base method to keep the functionality of the super class intact
		base.InitGui();

        // Start state: all three panels are off and every result sprite is transparent, so no part
        // of the item shows until a choice or a completed animation raises its alpha to 1.
        jele.SetActive(false);
        form.SetActive(false);
        ukr.SetActive(false);

        getSprite("forma_1").alpha = 0;
        getSprite("forma_2").alpha = 0;
        getSprite("forma_3").alpha = 0;
        getSprite("forma_4").alpha = 0;
        getSprite("forma_5").alpha = 0;

        getSprite("mi").alpha = 0;
        getSprite("ki").alpha = 0;
        getSprite("os").alpha = 0;
        getSprite("pes").alpha = 0;
        getSprite("ryb").alpha = 0;

        // The twenty numbered sprites form five groups of four, one group per colour variant:
        // variant k owns sprites 4k-3 to 4k. The layer index s picks the sprite within the group:
        // layer 0 shows 4k, layer 1 shows 4k-1, layer 2 shows 4k-2 and layer 3 shows 4k-3. For
        // example, variant 3 applied as the second layer (s = 1) reveals sprite 11. Layers can use
        // different variants.
        getSprite("1").alpha = 0;
        getSprite("2").alpha = 0;
        getSprite("3").alpha = 0;
        getSprite("4").alpha = 0;
        getSprite("5").alpha = 0;
        getSprite("6").alpha = 0;
        getSprite("7").alpha = 0;
        getSprite("8").alpha = 0;
        getSprite("9").alpha = 0;
        getSprite("10").alpha = 0;
        getSprite("11").alpha = 0;
        getSprite("12").alpha = 0;
        getSprite("13").alpha = 0;
        getSprite("14").alpha = 0;
        getSprite("15").alpha = 0;
        getSprite("16").alpha = 0;
        getSprite("17").alpha = 0;
        getSprite("18").alpha = 0;
        getSprite("19").alpha = 0;
        getSprite("20").alpha = 0;

        // Decoration sprites and the finish controls. galka and res stay hidden and unclickable
        // until ukr1..ukr3 and then the galka click enable them in turn.
        getSprite("ukr_1").alpha = 0;
        getSprite("ukr_2").alpha = 0;
        getSprite("ukr_3").alpha = 0;
        getSprite("galka").alpha = 0;
        getSprite("res").alpha = 0;

        getButton("galka").collider2D.enabled = false;
        getButton("res").collider2D.enabled = false;

        // Only b_1 starts clickable. Each step enables the next step button when it completes: a
        // confirmed shape enables b_2, and the fourth colour application enables b_3. This forces
        // the order shape, colour, decoration.
        getButton("b_1").collider2D.enabled = true;
        getButton("b_2").collider2D.enabled = false;
        getButton("b_3").collider2D.enabled = false;

        getButton("b_1").onDown	= (MButton sender) => {
            getSound("DownSnd").play();
        };
        // Opens the shape step. The carousel handlers below are assigned with =, so a later click
        // replaces them instead of adding copies. b_1 disables itself here and nothing in this
        // class enables it again, so the shape is picked once.
        getButton("b_1").onClick	= (MButton sender) => {
            getSound("UpSnd").play();
            jele.SetActive(false);
            form.SetActive(true);
            ukr.SetActive(false);
            getButton("b_1").collider2D.enabled = false;
            getButton("b_2").collider2D.enabled = false;
            getButton("b_3").collider2D.enabled = false;          
            getButton("b_nazad_a").collider2D.enabled = false;
            // Sets the arrows up for the first carousel position: the back arrow is unclickable
            // and its _a sprite hidden, and the forward arrow's _b sprite is hidden.
            getSprite("b_nazad_a").alpha = 0;
            getSprite("b_vpered_b").alpha = 0;
            getButton("b_vpered_a").onDown = (MButton sender1) => {
                getSound("DownSnd").play();
            };
            // Steps the carousel forward. The current position is read from the name of the sprite
            // on the vibor_1 object, so the loaded resources vibor_1..vibor_5 must keep names
            // equal to their sprite names for the chain to advance. Leaving position 1 re-enables
            // the back arrow. Reaching position 5 disables the forward arrow and swaps its _a
            // sprite for the _b sprite. At position 5 no branch matches, so a click only plays the
            // sound.
            getButton("b_vpered_a").onClick = (MButton sender1) => {
                getSound("UpSnd").play();
                if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_1")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_2", typeof(Sprite)) as Sprite;
                    getButton("b_nazad_a").collider2D.enabled = true;
                    getSprite("b_nazad_a").alpha = 1;
                    getSprite("b_nazad_b").alpha = 0;
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_2")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_3", typeof(Sprite)) as Sprite;

                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_3")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_4", typeof(Sprite)) as Sprite;

                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_4")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_5", typeof(Sprite)) as Sprite;
                    getButton("b_vpered_a").collider2D.enabled = false;
                    getSprite("b_vpered_a").alpha = 0;
                    getSprite("b_vpered_b").alpha = 1;
                }
            };
            getButton("b_nazad_a").onDown = (MButton sender2) => {
                getSound("DownSnd").play();
            };
            // Mirror of the forward handler: it steps from 5 down to 1, re-enables the forward
            // arrow when leaving 5, and disables the back arrow on reaching 1. At position 1 no
            // branch matches.
            getButton("b_nazad_a").onClick = (MButton sender2) => {
                getSound("UpSnd").play();
                if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_5")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_4", typeof(Sprite)) as Sprite;
                    getButton("b_vpered_a").collider2D.enabled = true;
                    getSprite("b_vpered_a").alpha = 1;
                    getSprite("b_vpered_b").alpha = 0;
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_4")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_3", typeof(Sprite)) as Sprite;
                    
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_3")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_2", typeof(Sprite)) as Sprite;
                    
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_2")
                {
                    GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("vibor_1", typeof(Sprite)) as Sprite;
                    getButton("b_nazad_a").collider2D.enabled = false;
                    getSprite("b_nazad_a").alpha = 0;
                    getSprite("b_nazad_b").alpha = 1;
                }
            };
            // The carousel image itself is the confirm button: clicking vibor_1 takes the shape it
            // currently shows.
            getButton("vibor_1").onDown = (MButton sender3) => {
                getSound("DownSnd").play();
            };
            // Confirms the shown shape: position k reveals forma_k plus one paired sprite, closes
            // the shape panel and enables b_2. The pairing is not in declaration order: position 4
            // shows ryb and position 5 shows pes. ukr1..ukr3 later test the ryb alpha to place the
            // decoration.
            getButton("vibor_1").onClick = (MButton sender1) => {
                getSound("UpSnd").play();
                if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_1")
                {
                    getSprite("forma_1").alpha = 1;
                    getSprite("mi").alpha = 1;
                    form.SetActive(false);
                    getButton("b_2").collider2D.enabled = true;
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_2")
                {
                    getSprite("forma_2").alpha = 1;
                    getSprite("ki").alpha = 1;
                    form.SetActive(false);
                    getButton("b_2").collider2D.enabled = true;
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_3")
                {
                    getSprite("forma_3").alpha = 1;
                    getSprite("os").alpha = 1;
                    form.SetActive(false);
                    getButton("b_2").collider2D.enabled = true;
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_4")
                {
                    getSprite("forma_4").alpha = 1;
                    getSprite("ryb").alpha = 1;
                    form.SetActive(false);
                    getButton("b_2").collider2D.enabled = true;
                }
                else if(GameObject.Find("vibor_1").GetComponent<SpriteRenderer>().sprite.name == "vibor_5")
                {
                    getSprite("forma_5").alpha = 1;
                    getSprite("pes").alpha = 1;
                    form.SetActive(false);
                    getButton("b_2").collider2D.enabled = true;
                }
            };
        };

        getButton("b_2").onDown	= (MButton sender) => {
            getSound("DownSnd").play();
        };
        // Opens the colour step. Its carousel runs over color_apparat1_1..color_apparat5_1 and is
        // set up like the shape carousel, with the 1-suffixed arrow buttons. All three step
        // buttons are disabled here; of them, only b_3 is re-enabled later, by the fourth colour
        // application.
        getButton("b_2").onClick	= (MButton sender) => {
            getSound("UpSnd").play();
            jele.SetActive(true);
            form.SetActive(false);
            ukr.SetActive(false);
            getButton("b_1").collider2D.enabled = false;
            getButton("b_3").collider2D.enabled = false;
            getButton("b_2").collider2D.enabled = false;          
            getButton("b_nazad_a1").collider2D.enabled = false;
            getSprite("b_nazad_a1").alpha = 0;
            getSprite("b_vpered_b1").alpha = 0;
            getButton("b_vpered_a1").onDown = (MButton sender1) => {
                getSound("DownSnd").play();
            };
            // Same five-position stepping as the shape carousel, keyed on the sprite name of the
            // color_apparat1_1 object.
            getButton("b_vpered_a1").onClick = (MButton sender1) => {
                getSound("UpSnd").play();
                if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat1_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat2_1", typeof(Sprite)) as Sprite;
                    getButton("b_nazad_a1").collider2D.enabled = true;
                    getSprite("b_nazad_a1").alpha = 1;
                    getSprite("b_nazad_b1").alpha = 0;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat2_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat3_1", typeof(Sprite)) as Sprite;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat3_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat4_1", typeof(Sprite)) as Sprite;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat4_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat5_1", typeof(Sprite)) as Sprite;
                    getButton("b_vpered_a1").collider2D.enabled = false;
                    getSprite("b_vpered_a1").alpha = 0;
                    getSprite("b_vpered_b1").alpha = 1;
                }
            };
            getButton("b_nazad_a1").onDown = (MButton sender2) => {
                getSound("DownSnd").play();
            };
            // Backward stepping for the colour carousel, mirroring the forward handler above.
            getButton("b_nazad_a1").onClick = (MButton sender2) => {
                getSound("UpSnd").play();
                if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat5_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat4_1", typeof(Sprite)) as Sprite;
                    getButton("b_vpered_a1").collider2D.enabled = true;
                    getSprite("b_vpered_a1").alpha = 1;
                    getSprite("b_vpered_b1").alpha = 0;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat4_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat3_1", typeof(Sprite)) as Sprite;
                    
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat3_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat2_1", typeof(Sprite)) as Sprite;
                    
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat2_1")
                {
                    GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("color_apparat1_1", typeof(Sprite)) as Sprite;
                    getButton("b_nazad_a1").collider2D.enabled = false;
                    getSprite("b_nazad_a1").alpha = 0;
                    getSprite("b_nazad_b1").alpha = 1;
                }
            };
            // Empty down handler; this button plays its own jeles sound on click instead of the
            // shared DownSnd.
            getButton("color_apparat1_1").onDown = (MButton sender3) => {
            };
            // Applies one colour layer. Variant k plays frames 6k-5 to 6k; for example, variant 2
            // plays 7 to 12. The handler passes play a callback chosen by both k and s. The four
            // if-chains each test a different value of s, and s is incremented by those callbacks
            // rather than in this handler.
            getButton("color_apparat1_1").onClick = (MButton sender1) => {
                getSound("jeles").play();
                // Logs the layer count before branching on it.
                print(s);
                if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat1_1" && s == 0)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(1, 6, true, delegate(MAnimatedSprite target) { first1(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat2_1" && s == 0)    
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(7, 12, true, delegate(MAnimatedSprite target) { first2(); });
            }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat3_1" && s == 0)
            {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(13, 18, true, delegate(MAnimatedSprite target) { first3(); });
                }                                                 
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat4_1" && s == 0)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(19, 24, true, delegate(MAnimatedSprite target) { first4(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat5_1" && s == 0)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(25, 30, true, delegate(MAnimatedSprite target) { first5(); });
            }

                // Second layer (s == 1): the sec callbacks reveal sprite 4k-1 of the chosen
                // variant.
                if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat1_1" && s == 1)
            {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(1, 6, true, delegate(MAnimatedSprite target) { sec1(); });
            }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat2_1" && s == 1)    
            {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(7, 12, true, delegate(MAnimatedSprite target) { sec2(); });
            }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat3_1" && s == 1)
            {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(13, 18, true, delegate(MAnimatedSprite target) { sec3(); });
            }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat4_1" && s == 1)
            {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(19, 24, true, delegate(MAnimatedSprite target) { sec4(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat5_1" && s == 1)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(25, 30, true, delegate(MAnimatedSprite target) { sec5(); });
                }

                // Third layer (s == 2): the tri callbacks reveal sprite 4k-2 of the chosen
                // variant.
                if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat1_1" && s == 2)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(1, 6, true, delegate(MAnimatedSprite target) { tri1(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat2_1" && s == 2)    
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(7, 12, true, delegate(MAnimatedSprite target) { tri2(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat3_1" && s == 2)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(13, 18, true, delegate(MAnimatedSprite target) { tri3(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat4_1" && s == 2)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(19, 24, true, delegate(MAnimatedSprite target) { tri4(); });
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat5_1" && s == 2)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(25, 30, true, delegate(MAnimatedSprite target) { tri5(); });
                }

                // Fourth layer (s == 3): besides starting the animation, the apparatus button is
                // disabled and b_3 enabled at once, without waiting for the four callback. This
                // ends colour application after four layers and opens the decoration step.
                if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat1_1" && s == 3)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(1, 6, true, delegate(MAnimatedSprite target) { four1(); });
                    getButton("color_apparat1_1").collider2D.enabled = false;                   
                    getButton("b_3").collider2D.enabled = true;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat2_1" && s == 3)    
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(7, 12, true, delegate(MAnimatedSprite target) { four2(); });
                    getButton("color_apparat1_1").collider2D.enabled = false;
                    getButton("b_3").collider2D.enabled = true;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat3_1" && s == 3)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(13, 18, true, delegate(MAnimatedSprite target) { four3(); });
                    getButton("color_apparat1_1").collider2D.enabled = false;
                    getButton("b_3").collider2D.enabled = true;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat4_1" && s == 3)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(19, 24, true, delegate(MAnimatedSprite target) { four4(); });
                    getButton("color_apparat1_1").collider2D.enabled = false;
                    getButton("b_3").collider2D.enabled = true;
                }
                else if(GameObject.Find("color_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "color_apparat5_1" && s == 3)
                {
                    GameObject.Find("color_apparat1_1").GetComponent<MAnimatedSprite>().play(25, 30, true, delegate(MAnimatedSprite target) { four5(); });
                    getButton("color_apparat1_1").collider2D.enabled = false;
                    getButton("b_3").collider2D.enabled = true;
                }
            };
        };

        getButton("b_3").onDown	= (MButton sender) => {
            getSound("DownSnd").play();
        };
        // Opens the decoration step. Its carousel has three positions,
        // ukr_apparat1_1..ukr_apparat3_1, so the forward arrow is disabled on reaching position 3
        // and the back arrow on reaching position 1.
        getButton("b_3").onClick	= (MButton sender) => {
            getSound("UpSnd").play();
            jele.SetActive(false);
            form.SetActive(false);
            ukr.SetActive(true);
            getButton("b_1").collider2D.enabled = false;
            getButton("b_2").collider2D.enabled = false;
            getButton("b_3").collider2D.enabled = false;          
            getButton("b_nazad_a3").collider2D.enabled = false;
            getSprite("b_nazad_a3").alpha = 0;
            getSprite("b_vpered_b3").alpha = 0;
            getButton("b_vpered_a3").onDown = (MButton sender1) => {
                getSound("DownSnd").play();
            };
            // Forward stepping for the three-position decoration carousel; at position 3 no branch
            // matches.
            getButton("b_vpered_a3").onClick = (MButton sender1) => {
                getSound("UpSnd").play();
                if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat1_1")
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("ukr_apparat2_1", typeof(Sprite)) as Sprite;
                    getButton("b_nazad_a3").collider2D.enabled = true;
                    getSprite("b_nazad_a3").alpha = 1;
                    getSprite("b_nazad_b3").alpha = 0;
                }
                else if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat2_1")
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("ukr_apparat3_1", typeof(Sprite)) as Sprite;
                    getButton("b_vpered_a3").collider2D.enabled = false;
                    getSprite("b_vpered_a3").alpha = 0;
                    getSprite("b_vpered_b3").alpha = 1;
                }
            };
            getButton("b_nazad_a3").onDown = (MButton sender2) => {
                getSound("DownSnd").play();
            };
            // Backward stepping for the decoration carousel; at position 1 no branch matches.
            getButton("b_nazad_a3").onClick = (MButton sender2) => {
                getSound("UpSnd").play();
                if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat3_1")
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("ukr_apparat2_1", typeof(Sprite)) as Sprite;
                    getButton("b_vpered_a3").collider2D.enabled = true;
                    getSprite("b_vpered_a3").alpha = 1;
                    getSprite("b_vpered_b3").alpha = 0;
                }
                else if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat2_1")
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite = Resources.Load("ukr_apparat1_1", typeof(Sprite)) as Sprite;
                    getButton("b_nazad_a3").collider2D.enabled = false;
                    getSprite("b_nazad_a3").alpha = 0;
                    getSprite("b_nazad_b3").alpha = 1;
                }
            };
            getButton("ukr_apparat1_1").onDown = (MButton sender3) => {
            };
            // Applies the decoration shown: position k plays frames 6k-5 to 6k with callback ukr
            // k. The apparatus then disables its own collider, so it accepts one click. The galka
            // button becomes usable in the callback, not here.
            getButton("ukr_apparat1_1").onClick = (MButton sender1) => {
                getSound("tu").play();
                if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat1_1")
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<MAnimatedSprite>().play(1, 6, true, delegate(MAnimatedSprite target) { ukr1(); });
                    getButton("ukr_apparat1_1").collider2D.enabled = false;
                }
                else if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat2_1")    
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<MAnimatedSprite>().play(7, 12, true, delegate(MAnimatedSprite target) { ukr2(); });
                    getButton("ukr_apparat1_1").collider2D.enabled = false;
                }
                else if(GameObject.Find("ukr_apparat1_1").GetComponent<SpriteRenderer>().sprite.name == "ukr_apparat3_1")
                {
                    GameObject.Find("ukr_apparat1_1").GetComponent<MAnimatedSprite>().play(13, 18, true, delegate(MAnimatedSprite target) { ukr3(); });
                    getButton("ukr_apparat1_1").collider2D.enabled = false;
            }
            };
        };

        getButton("galka").onDown = (MButton sender) => {};
        // Ends the round. It hides all panels, the softbar, the pause button and the step button
        // sprites, then shows and enables res. It also sets end, so the back action leaves for the
        // Menu scene instead of pausing.
        getButton("galka").onClick = (MButton sender) => {
            getSound("win").play();
            jele.SetActive(false);
            form.SetActive(false);
            ukr.SetActive(false);
            end = true;
            getSprite("softbar").alpha = 0;
            getSprite("PauseBtn").alpha = 0;

            getSprite("res").alpha = 1;
            getSprite("galka").alpha = 0;
            getSprite("b_1").alpha = 0;
            getSprite("b_2").alpha = 0;
            getSprite("b_3").alpha = 0;

            getButton("res").collider2D.enabled = true;
            getButton("PauseBtn").collider2D.enabled = false;
        };

        getButton("res").onDown = (MButton sender) => {
            getSound("DownSnd").play();
        };
        // Restarts by reloading the Game scene, so the scene's objects are loaded again and s and
        // end start over with them.
        getButton("res").onClick = (MButton sender) => {
            getSound("UpSnd").play();            
            Application.LoadLevel("Game");
        };

        
		getButton("PauseBtn").onDown	= (MButton sender) => {
			getSound("DownSnd").play();
		};
		// Pause stays reachable until the galka click disables this button's collider.
		getButton("PauseBtn").onClick	= (MButton sender) => {
			getSound("UpSnd").play();
			showPause();
		};
		
		if(sortByLayer)
		{
			distribToLayer();
		}
	}
		
	/// <summary>
	/// Creates a pause overlay from the pause prefab; the MPause.shown check keeps repeated pause
	/// or back presses from stacking copies. It is called by the PauseBtn handler and by
	/// OnBackClick while the round is not over.
	/// </summary>
	private void showPause()
	{
		// if pause already shown then return
		if(MPause.shown) return;
		
		Instantiate(pause);
	}
		
	/// <summary>
	/// Creates the finish overlay from its prefab and writes the given text into its MFinish label.
	/// The prefab must carry an MFinish component for the label assignment to work.
	/// </summary>
	private void showFinish(string text)
	{
		GameObject go = Instantiate(finish) as GameObject;
		MFinish finishScript = go.GetComponent<MFinish>();
		finishScript.label.text = text;
	}

    /// <summary>
    /// Completion callback for variant 1 as the first layer: it reveals sprite 4 and moves s from 0
    /// to 1. The other nineteen callbacks below follow the same pattern, each revealing one
    /// numbered sprite and adding 1 to s.
    /// </summary>
    void first1()
    {
        getSprite("4").alpha = 1;
        s++;
    }
    void first2()
    {
        getSprite("8").alpha = 1;
        s++;
    }
    void first3()
    {
        getSprite("12").alpha = 1;
        s++;
    }
    void first4()
    {
        getSprite("16").alpha = 1;
        s++;
    }
    void first5()
    {
        getSprite("20").alpha = 1;
        s++;
    }
    /// <summary>
    /// The sec callbacks handle the second layer: sprite 4k-1 for variant k (sec1 shows 3, sec5
    /// shows 19), moving s from 1 to 2.
    /// </summary>
    void sec1()
    {
        getSprite("3").alpha = 1;
        s++;
    }
    void sec2()
    {
        getSprite("7").alpha = 1;
        s++;
    }
    void sec3()
    {
        getSprite("11").alpha = 1;
        s++;
    }
    void sec4()
    {
        getSprite("15").alpha = 1;
        s++;
    }
    void sec5()
    {
        getSprite("19").alpha = 1;
        s++;
    }
    /// <summary>
    /// The tri callbacks handle the third layer: sprite 4k-2 for variant k (tri4 shows 14), moving
    /// s from 2 to 3.
    /// </summary>
    void tri1()
    {
        getSprite("2").alpha = 1;
        s++;
    }
    void tri2()
    {
        getSprite("6").alpha = 1;
        s++;
    }
    void tri3()
    {
        getSprite("10").alpha = 1;
        s++;
    }
    void tri4()
    {
        getSprite("14").alpha = 1;
        s++;
    }
    void tri5()
    {
        getSprite("18").alpha = 1;
        s++;
    }
    /// <summary>
    /// The four callbacks handle the fourth layer: sprite 4k-3 for variant k (four1 shows 1). s
    /// reaches 4, which matches no chain in the apparatus handler; by then its collider is already
    /// disabled.
    /// </summary>
    void four1()
    {
        getSprite("1").alpha = 1;
        s++;
    }
    void four2()
    {
        getSprite("5").alpha = 1;
        s++;
    }
    void four3()
    {
        getSprite("9").alpha = 1;
        s++;
    }
    void four4()
    {
        getSprite("13").alpha = 1;
        s++;
    }
    void four5()
    {
        getSprite("17").alpha = 1;
        s++;
    }
    /// <summary>
    /// Decoration callback: ukr k reveals sprite ukr_k and enables the galka button, so the round
    /// can be finished only after a decoration animation completes. When ryb is visible, meaning
    /// shape position 4 was confirmed, the decoration object is moved to a fixed world position.
    /// For other shapes it keeps its scene position.
    /// </summary>
    void ukr1()
    {
        getSprite("ukr_1").alpha = 1;
        getButton("galka").collider2D.enabled = true;
        getSprite("galka").alpha = 1;
        if(getSprite("ryb").alpha == 1)
        {
            GameObject.Find("ukr_1").transform.position = new Vector3(0.6938862f, -0.5882525f, 0);
        }
    }
    /// <summary>
    /// Same as ukr1, for the second decoration sprite.
    /// </summary>
    void ukr2()
    {
        getSprite("ukr_2").alpha = 1;
        getButton("galka").collider2D.enabled = true;
        getSprite("galka").alpha = 1;
        if(getSprite("ryb").alpha == 1)
        {
            GameObject.Find("ukr_2").transform.position = new Vector3(0.6938862f, -0.5882525f, 0);
        }
    }
    /// <summary>
    /// Same as ukr1, for the third decoration sprite.
    /// </summary>
    void ukr3()
    {
        getSprite("ukr_3").alpha = 1;
        getButton("galka").collider2D.enabled = true;
        getSprite("galka").alpha = 1;
        if(getSprite("ryb").alpha == 1)
        {
            GameObject.Find("ukr_3").transform.position = new Vector3(0.6938862f, -0.5882525f, 0);
        }
    }

    /// <summary>
    /// Reports a result through the finish overlay, using the localized text for "win!" or "lose!".
    /// On success it stores the star count for the current level in the profile and raises
    /// maxLevels by one for each call.
    /// </summary>
    void Complete(bool complete, int stars)
	{
		showFinish(Localization.getText(complete ? "win!" : "lose!"));
		if(complete)
		{
			MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
			MApplication.instance.profile.maxLevels++;
		}
	}
	
	/// <summary>
	/// Back action: before the galka click it runs the base behaviour and then opens the pause
	/// overlay, which showPause skips if one is already shown. After the round ends it loads the
	/// Menu scene without calling the base method.
	/// </summary>
	protected override void OnBackClick()
	{
        if(!end)
        {
		    base.OnBackClick();
		    showPause();
        }
        else
        {
            Application.LoadLevel("Menu");
        }
	}
}
