/*
 * A sliding-car puzzle on a six by six grid, drawn with immediate-mode GUI after something enters
 * this object's trigger. OnGUI moves act through an intro box (1), play (2) and a cleared box (3),
 * then back to 0, which hands control to the "UI" object. Start decodes a random stage into
 * stageCars. Update turns presses and drags into one-cell moves that CarMoveCheck and CarCheck
 * test, and OnGUI draws the board and detects the win.
 */
using UnityEngine;
#pragma warning disable 618

public class game12 : MonoBehaviour {
public GUIStyle showrect;
public GUIStyle btnStyle;
int stage;
int stageClaerCnt;
float delayTime;
bool stageClear;
bool helpPage;
Car[] stageCars;
int stageCarsNum;

  /// <summary>
  /// POS[0] is the grid's pixel offset inside the board image and POS[1] is one cell's size; six
  /// 100-pixel cells make the 600-pixel board that touchToGrid and OnGUI both use.
  /// </summary>
  int[][] POS = new int[][]{new int[]{20,20},new int[]{100,100}};
  /// <summary>
  /// Each entry has three digits: car type, then column and row counted from 1, so "155" is a type
  /// 1 car at x 4, y 4. Types 0 and 1 lie horizontally over two cells and type 2 over three; type 3
  /// lies vertically over two cells and type 4 over three.
  /// </summary>
  string[] STAGE_DATA_1 = new string[]{"023","111","155","412","442","461","315","236"};
  string[] STAGE_DATA_2 = new string[]{"013","116","146","155","241","214","311","342","353","335","462"};
  string[] STAGE_DATA_3 = new string[]{"023","111","155","156","224","361","363","315","412","441","452"};
  string[] STAGE_DATA_4 = new string[]{"023","111","112","114","246","341","315","334","443","452","462"};
  string[] STAGE_DATA_5 = new string[]{"023","131","134","321","351","361","342","363","345"};

  /// <summary>
  /// This is the cell of the last press; it advances with the car after each accepted move, so the
  /// next drag step is measured from the car's new place.
  /// </summary>
  int tap_x = -1;
  int tap_y = -1;
  Vector2 touchPos = new Vector2(0,0);

  //texture
  public Texture2D bg1;
  public Texture2D bg2;
  public Texture2D[] cars;
  public Texture2D btnExit;
  public Texture2D btnHelp;
  public Texture2D help_bg;
  public Texture2D help_X;
  public Texture2D help_content;
  //position to move
  public Transform targetPosition;
  public Transform targetExitPosition;
  int act;
  bool isPressed;
  Vector2 scrFactor;
  GameObject mainMenu;

  //sound effect  
  public AudioClip succSnd;
  public AudioClip bordSnd;
  /// <summary>
  /// Set to 1 on press, 2 after the drag's first move has played its sound and 0 on release, so the
  /// move sound plays at most once per drag.
  /// </summary>
  int detailMouse;

  void playSnd(bool succ){
    if ( Globals.soundSW && succSnd && bordSnd && audio ){
      if ( succ ) {
        audio.PlayOneShot(succSnd);
      }
      else {
        audio.PlayOneShot(bordSnd);
      }
    }
  }
  int selectId;
  void Start(){
    mainMenu = GameObject.Find("UI");
    // scrFactor scales the 1024 by 768 layout used for buttons and boxes, while ipad2x doubles
    // board drawing and hit-testing on screens wider than 1280 pixels.
    scrFactor = new Vector2(Screen.width/1024.0f, Screen.height/768.0f);
    ipad2x = (Screen.width>1280) ? 2 : 1;

    btnStyle.font=Globals.mySkin.font;
    // With integer bounds, Random.Range returns 0 to 4, which picks one of the five tables.
    stage = Random.Range(0,5) % 5;

    stageClear = false;

    selectId = 0;
    string[] curr = null;
    switch( stage ){
      case 0 : curr = STAGE_DATA_1;break;
      case 1 : curr = STAGE_DATA_2;break;
      case 2 : curr = STAGE_DATA_3;break;
      case 3 : curr = STAGE_DATA_4;break;
      case 4 : curr = STAGE_DATA_5;break;
    }

    if ( curr != null ){
      stageCarsNum = curr.Length;
      stageCars = new Car[curr.Length];
      for ( int ii=0;ii<curr.Length;ii++ ){
        int id = int.Parse(curr[ii].Substring(0,1));
        int x = int.Parse(curr[ii].Substring(1,1))-1;
        int y = int.Parse(curr[ii].Substring(2,1))-1;

        stageCars[ii] = new Car(id,x,y);
      }
    }

  }

  /// <summary>
  /// Any collider starts the puzzle. The UI object must have a playBGM8 receiver, or SendMessage
  /// reports an error.
  /// </summary>
  void OnTriggerEnter (Collider other){

    act = 1;
    Globals.noSave = true;
    Globals.freezeTheOne = true;

    mainMenu.SendMessage("playBGM8",SendMessageOptions.RequireReceiver );
  }
  int ipad2x = 1;
  //inside object
  int StageCarCheck(int x,int y){
    for ( int ii=0;ii<stageCarsNum;ii++ ){
      Car curr = stageCars[ii];
      switch( curr.id ){
        case 0:
        case 1:
        case 2:
          if ( y==curr.y ){
            for ( int jj=0;jj<2+((curr.id==2)?1:0);jj++ ){
              if ( x==curr.x+jj ){
                return ii;
              }
            }
          }break;
        case 3:
        case 4:
          if ( x==curr.x ){
            for ( int jj=0;jj<2+((curr.id==4)?1:0);jj++ ){
              if ( y==curr.y+jj ){
                return ii;
              }
            }
          }break;
      }
    }
    return -1;
  }
  Vector2 _touchPos = Vector2.zero;
  /// <summary>
  /// Uses the first touch, or the mouse when there is none, with y flipped to GUI coordinates. On a
  /// 1024 by 768 screen with ipad2x 1 the board starts at (232, 104), so a point at (450, 300)
  /// gives cell (2, 1); points outside the board give (-1, -1).
  /// </summary>
  Vector2 touchToGrid(){
    if ( Input.touchCount>0 ){
      _touchPos = new Vector2(Input.touches[0].position.x, Screen.height-Input.touches[0].position.y);
    }
    else {
      _touchPos = new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y);
    }
    // ipad 2x binary

    Rect rct = new Rect(Screen.width/2-300*ipad2x+POS[0][0]*ipad2x,Screen.height/2-300*ipad2x+POS[0][1]*ipad2x,600*ipad2x,600*ipad2x);

    if ( rct.Contains(_touchPos) ){

      return new Vector2( (int)(Mathf.Floor((_touchPos.x-rct.x)/(100*ipad2x))), (int)(Mathf.Floor((_touchPos.y-rct.y)/(100*ipad2x))));
    }
    return new Vector2( -1,-1 );
  }
  bool pathOK;
  void Update(){
    if ( Input.GetMouseButtonDown(0) || (Input.touchCount>0 && Input.touches[0].phase==TouchPhase.Began) ){
      touchPos = touchToGrid();
      tap_x = (int)touchPos.x;
      tap_y = (int)touchPos.y;
      if ( touchPos.x>=0 ){
        selectId = StageCarCheck(tap_x,tap_y);
      }
      else {
        selectId = -1;
      }
      isPressed = true;
      detailMouse = 1;
      pathOK = true;

    }
    else if ( Input.GetMouseButtonUp(0) || (Input.touchCount>0 && Input.touches[0].phase==TouchPhase.Ended) ){
      isPressed = false;
      detailMouse = 0;
    }
    else if ( Input.GetMouseButton(0) || (Input.touchCount>0 && Input.touches[0].phase==TouchPhase.Moved) ){
      if ( isPressed && selectId>-1 ){

        Vector2 grid = touchToGrid();
        int gridX = (int)grid.x;
        int gridY = (int)grid.y;
        if ( gridX>=0 && gridX<6 && gridY>=0 && gridY<6 ){
          // Clamping limits each step to one cell even when the pointer jumps several cells.
          // Because tap_x and tap_y advance with the car, it follows the pointer one cell per
          // frame.
          int offsetX = Mathf.Clamp(gridX - tap_x, -1, 1);
          int offsetY = Mathf.Clamp(gridY - tap_y, -1, 1);
          // The move is tried on a copy, so stageCars stays unchanged when the target cells are
          // blocked.
          Car mvcar = new Car(stageCars[selectId].id,stageCars[selectId].x,stageCars[selectId].y);
          bool inBounds = false;
          switch( mvcar.id ){
            case 0:
            case 1:
              mvcar.x += offsetX;
              // The car must stay fully inside columns 0 to 5; inBounds is true when the move is
              // in range.
              if ( mvcar.x>=0 && mvcar.x+1<6 ){
                inBounds = true;
              }
              break;
            case 2:
              mvcar.x += offsetX;
              if ( mvcar.x>=0 && mvcar.x+2<6 ){
                inBounds = true;
              }
              break;
            case 3:
              mvcar.y += offsetY;
              if ( mvcar.y>=0 && mvcar.y+1<6 ){
                inBounds = true;
              }break;
            case 4:
              mvcar.y += offsetY;
              if ( mvcar.y>=0 && mvcar.y+2<6 ){
                inBounds = true;
              }break;
          }

          // Once a step is blocked, pathOK stays false, and the car stays put for the rest of this
          // drag.
          if ( inBounds && pathOK ){

            if ( !CarMoveCheck(mvcar) ){
              if ( detailMouse==1 ) playSnd(false);
              detailMouse = 2;//for playing sound
              stageCars[selectId].x = mvcar.x;
              stageCars[selectId].y = mvcar.y;
              tap_x += offsetX;
              tap_y += offsetY;
            }
            else {
              pathOK = false;
            }
          }
        }
      }
    }
  }

  void drawHelp(){
    int ww = (Screen.width-help_bg.width*ipad2x)/2;
    int hh = (Screen.height-help_bg.height*ipad2x)/2;
    Globals.DBG("in help:"+ww+","+hh);
    drawImage(help_bg,ww,hh);
    drawImage(help_content,ww,hh);
    if ( SuperButton(ww+(int)(help_bg.width*scrFactor.x)-help_X.width*ipad2x,hh,help_X) ){
      helpPage = false;
    }
  }

  void drawImage(Texture2D img,float x,float y){
    // bg1 is always stretched over the whole screen and x and y are ignored; other textures are
    // drawn at their pixel size times ipad2x.
    if ( img!=bg1) {
        GUI.DrawTexture(new Rect(x,y, img.width * ipad2x, img.height * ipad2x), img);
    }
    else {
        GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), img);
    }
  }
  /// <summary>
  /// Returns the selection box width: two or three cells along a horizontal car and one cell across
  /// a vertical one. For example, type 2 with ipad2x 1 gives 300.
  /// </summary>
  int getCarWidth(int carid){
    switch( carid ){
      case 0:
      case 1:return POS[1][0]*2 * ipad2x;
      case 2:return POS[1][0]*3 * ipad2x;
    }
    
    return POS[1][0] * ipad2x;
  }
  int getCarHeight(int carid){
    switch( carid ){
      case 3:return POS[1][1]*2 * ipad2x;
      case 4:return POS[1][1]*3 * ipad2x;
    }
    return POS[1][1] * ipad2x;
  }
  void OnGUI(){
    if (act==0)return;
    if ( helpPage ){
      drawHelp();
      return;
    }
    drawImage(bg1,0,0);

    if ( act==1 ){
      // While the intro box is shown, Start runs on every GUI pass, so the stage is re-chosen each
      // time until the box is pressed.
      Start();

      btnStyle.normal.background = Globals.infoBoxTex;
      if ( Globals.game12Btn(new Rect((Screen.width-750*scrFactor.x)/2,(Screen.height-254*scrFactor.y)/2,750*scrFactor.x,254*scrFactor.y),0,btnStyle) ){
        act = 2;
      }
      return;
    }

    if ( act==3 ){
      btnStyle.normal.background = Globals.infoBoxTex;
      if ( Globals.game12Btn(new Rect((Screen.width-750*scrFactor.x)/2,(Screen.height-254*scrFactor.y)/2,750*scrFactor.x,254*scrFactor.y),1,btnStyle) ){
        act = 0;

        Globals.noSave = false;
        Globals.freezeTheOne = false;

        mainMenu.SendMessage("playBGM",SendMessageOptions.RequireReceiver );
        if ( targetPosition!=null ){
          Globals.SetNewPosition1(targetPosition.position,180);
        }
      }
      return;
    }

    if ( !stageClear && !helpPage ){
      // Only the selected car is tested: a type 0 car at column 4 fills columns 4 and 5, the right
      // edge. From the next pass on, act 3 shows the cleared box.
      if ( selectId>-1 && stageCars[selectId].id==0 && stageCars[selectId].x==4 ){
        //clear
        stageClear = true;
        stageClaerCnt = 0;
        delayTime = 0;
        act = 3;
        playSnd(true);
        return;
      }
      int ww = Screen.width / 2-300*ipad2x;
      int hh = Screen.height / 2-300*ipad2x;

      drawImage(bg2,ww,hh);
      
      if ( SuperButton(Screen.width-btnExit.width*ipad2x,Screen.height-btnExit.height*ipad2x,btnExit) ){
        act = 0;
        Globals.noSave = false;
        Globals.freezeTheOne = false;
        mainMenu.SendMessage("playBGM",SendMessageOptions.RequireReceiver );
        if ( targetExitPosition!=null ){
          Globals.SetNewPosition(targetExitPosition.position);
        }
        return;
      }

      if ( SuperButton(0,Screen.height-btnHelp.height*ipad2x,btnHelp) ){
        helpPage = true;
      }
      int ww2 = ww + POS[0][0]*ipad2x;
      int hh2 = hh + POS[0][1]*ipad2x;
      int width = POS[1][0]*ipad2x;
      int height = POS[1][1]*ipad2x;
      for ( int ii=0;ii<stageCarsNum;ii++ ){ 
        Car curr = stageCars[ii];
        if ( stageClear && curr.id==0 ){
          drawImage(cars[curr.id],ww2+width*curr.x+stageClaerCnt*(width/6),hh2+height*curr.y);
        }
        else {
          drawImage(cars[curr.id],ww2+width*curr.x,hh2+height*curr.y);
        }
      }

      if ( selectId>-1){
        int carid = stageCars[selectId].id;
        GUI.Box(new Rect(ww2+width*stageCars[selectId].x,hh2+height*stageCars[selectId].y,getCarWidth(carid),getCarHeight(carid)), string.Empty,showrect);

      }
    }
    else {
      if ( stageClear ){
        delayTime+=Time.deltaTime;
        if ( delayTime>1 ){
          if ( stageClaerCnt<12 ) stageClaerCnt++;
          delayTime=0;
        }
      }
    }
  }

  //Super button
  bool SuperButton(int x,int y,Texture2D tex){
    #pragma warning disable 618
    // The texture becomes the background of the shared btnStyle, and that change stays for later
    // calls; the button's size comes from scrFactor.
    btnStyle.normal.background = tex;
    return GUI.Button(new Rect(x,y,tex.width*scrFactor.x,tex.height*scrFactor.y) ,string.Empty,btnStyle);
  }

  /// <summary>
  /// Returns true when any cell the car would cover belongs to another car. For example, a type 4
  /// car at (2, 1) checks (2, 1), (2, 2) and (2, 3).
  /// </summary>
  bool CarMoveCheck(Car _c){
    switch( _c.id ){
      case 0:
      case 1:
      case 2:
        for ( int ii=0;ii<2+((_c.id==2)?1:0);ii++ ){
          if ( CarCheck(_c.x+(ii),_c.y) ) return true;
        }
        break;
      case 3:
      case 4:
        for ( int ii=0;ii<2+((_c.id==4)?1:0);ii++ ){
          if ( CarCheck(_c.x,_c.y+ii) ) return true;
        }
        break;
    }
    return false;
  }
  /// <summary>
  /// The selected car is skipped, so a move never collides with the car's own old cells.
  /// </summary>
  bool CarCheck(int x, int y){
    for ( int ii=0;ii<stageCarsNum;ii++ ){
      Car curr = stageCars[ii];
      if ( ii!=selectId ){

        switch( curr.id ){
          case 0:
          case 1:
          case 2:
            if ( y==curr.y ){
              for ( int jj=0;jj<2+((curr.id==2)?1:0);jj++ ){
                if ( x==curr.x+jj ){
                  return true;
                }
              }
            }break;
          case 3:
          case 4:
            if ( x==curr.x ){
              for ( int jj=0;jj<2+((curr.id==4)?1:0);jj++ ){
                if ( y==curr.y+jj ){
                  return true;
                }
              }
            }break;
        }
      }
      
    }
    return false;
  }
}

/// <summary>
/// Holds the car's top-left cell and its type, which sets its direction and length.
/// </summary>
class Car{
  public int x;
  public int y;
  public int id;
  
  public Car(int _id,int _x,int _y){
    x = _x;
    y = _y;
    id = _id;
  }
}
