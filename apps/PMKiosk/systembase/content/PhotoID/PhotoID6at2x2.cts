<?xml version="1.0" encoding="utf-8"?>
<CTSFile Label="PhotoID6at2x2" Title="US Passport Photos">
  <Canvas Label="Sheet" Width="6" Height="4" UnitOfMeasure="I" PixelsPerUnit="300" PixelValueUnit="255" FillColor="1,1,1">
    <Layer Label="Photo1" XOffset="0" YOffset="0" Width="2" Height="2">
      <Image Label="Image1">
        <ImageSource Label="UserImage1" />
      </Image>
    </Layer>
    <Layer Label="Photo2" XOffset="2" YOffset="0" Width="2" Height="2">
      <Image Label="Image2">
        <ImageSource Label="UserImage2" />
      </Image>
    </Layer>
    <Layer Label="Photo3" XOffset="4" YOffset="0" Width="2" Height="2">
      <Image Label="Image3">
        <ImageSource Label="UserImage3" />
      </Image>
    </Layer>
    <Layer Label="Photo4" XOffset="0" YOffset="2" Width="2" Height="2">
      <Image Label="Image4">
        <ImageSource Label="UserImage4" />
      </Image>
    </Layer>
    <Layer Label="Photo5" XOffset="2" YOffset="2" Width="2" Height="2">
      <Image Label="Image5">
        <ImageSource Label="UserImage5" />
      </Image>
    </Layer>
    <Layer Label="Photo6" XOffset="4" YOffset="2" Width="2" Height="2">
      <Image Label="Image6">
        <ImageSource Label="UserImage6" />
      </Image>
    </Layer>
  </Canvas>
</CTSFile>
