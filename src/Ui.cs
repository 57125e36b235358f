/*
 * Holds a launcher window's whole WPF layout as one XAML string, whose root Grid declares the
 * presentation and XAML namespaces so it can be parsed on its own. The markup first defines its
 * own brushes and three button styles, then layers a backdrop image, a darkening gradient and the
 * controls in that root Grid. Controls that other code must reach carry x:Name values such as
 * MainButton, StatusText, Bar and InstallPath. The class holds no state or logic, so the backdrop
 * source, text, progress and click handlers must all be supplied by whatever loads the string.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RadixLauncher
{
    /// <summary>
    /// Exposes only the constant below. Because Xaml is const, its value is copied into each
    /// reading site at compile time, so changing the layout means rebuilding those callers. The
    /// x:Name values inside the markup work as a contract with the loading code, and renaming one
    /// breaks any lookup made by the old name.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Inside this verbatim literal each doubled quote is one XAML quote. Resources sit first
        /// because StaticResource lookups for Gold, Text, Muted and the styles resolve as elements
        /// load. The Link template binds Content into a TextBlock's Text, so it suits plain string
        /// content. Backdrop, Rectangle and DockPanel share the root cell and draw in that order,
        /// each over the last. The transparent TitleBar background lets its whole area receive
        /// mouse input. Bar starts at zero width and is left-aligned inside the stretching BarHost,
        /// so any width given to it fills the track from the left.
        /// </summary>
        public const string Xaml = @"<Grid xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
      xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
  <Grid.Resources>
    <SolidColorBrush x:Key=""Gold"" Color=""#E8B04B""/>
    <SolidColorBrush x:Key=""Text"" Color=""#E9E6DF""/>
    <SolidColorBrush x:Key=""Muted"" Color=""#9A968C""/>
    <Style x:Key=""Primary"" TargetType=""Button"">
      <Setter Property=""Foreground"" Value=""#1A1408""/>
      <Setter Property=""FontSize"" Value=""18""/>
      <Setter Property=""FontWeight"" Value=""Bold""/>
      <Setter Property=""Cursor"" Value=""Hand""/>
      <Setter Property=""Template"">
        <Setter.Value>
          <ControlTemplate TargetType=""Button"">
            <Border x:Name=""b"" CornerRadius=""6"" Padding=""28,12"">
              <Border.Background>
                <LinearGradientBrush StartPoint=""0,0"" EndPoint=""0,1"">
                  <GradientStop Color=""#F5C764"" Offset=""0""/>
                  <GradientStop Color=""#D29A33"" Offset=""1""/>
                </LinearGradientBrush>
              </Border.Background>
              <ContentPresenter HorizontalAlignment=""Center"" VerticalAlignment=""Center""/>
            </Border>
            <ControlTemplate.Triggers>
              <Trigger Property=""IsMouseOver"" Value=""True""><Setter TargetName=""b"" Property=""Opacity"" Value=""0.88""/></Trigger>
              <Trigger Property=""IsEnabled"" Value=""False""><Setter TargetName=""b"" Property=""Opacity"" Value=""0.4""/></Trigger>
            </ControlTemplate.Triggers>
          </ControlTemplate>
        </Setter.Value>
      </Setter>
    </Style>
    <Style x:Key=""Link"" TargetType=""Button"">
      <Setter Property=""Foreground"" Value=""#9A968C""/>
      <Setter Property=""FontSize"" Value=""13""/>
      <Setter Property=""Cursor"" Value=""Hand""/>
      <Setter Property=""Margin"" Value=""0,0,18,0""/>
      <Setter Property=""Template"">
        <Setter.Value>
          <ControlTemplate TargetType=""Button"">
            <TextBlock x:Name=""t"" Text=""{TemplateBinding Content}"" Foreground=""{TemplateBinding Foreground}""/>
            <ControlTemplate.Triggers>
              <Trigger Property=""IsMouseOver"" Value=""True""><Setter TargetName=""t"" Property=""Foreground"" Value=""#E8B04B""/></Trigger>
              <Trigger Property=""IsEnabled"" Value=""False""><Setter TargetName=""t"" Property=""Opacity"" Value=""0.4""/></Trigger>
            </ControlTemplate.Triggers>
          </ControlTemplate>
        </Setter.Value>
      </Setter>
    </Style>
    <Style x:Key=""Chrome"" TargetType=""Button"">
      <Setter Property=""Foreground"" Value=""#9A968C""/>
      <Setter Property=""FontSize"" Value=""14""/>
      <Setter Property=""Width"" Value=""40""/>
      <Setter Property=""Height"" Value=""32""/>
      <Setter Property=""Template"">
        <Setter.Value>
          <ControlTemplate TargetType=""Button"">
            <Border x:Name=""b"" Background=""Transparent""><ContentPresenter HorizontalAlignment=""Center"" VerticalAlignment=""Center""/></Border>
            <ControlTemplate.Triggers>
              <Trigger Property=""IsMouseOver"" Value=""True""><Setter TargetName=""b"" Property=""Background"" Value=""#33FFFFFF""/></Trigger>
            </ControlTemplate.Triggers>
          </ControlTemplate>
        </Setter.Value>
      </Setter>
    </Style>
  </Grid.Resources>

  <Grid.Background>
    <LinearGradientBrush StartPoint=""0,0"" EndPoint=""1,1"">
      <GradientStop Color=""#1B1F28"" Offset=""0""/>
      <GradientStop Color=""#0E1015"" Offset=""1""/>
    </LinearGradientBrush>
  </Grid.Background>
  <Image x:Name=""Backdrop"" Stretch=""UniformToFill"" Opacity=""0.55""/>
  <Rectangle>
    <Rectangle.Fill>
      <LinearGradientBrush StartPoint=""0,0"" EndPoint=""0,1"">
        <GradientStop Color=""#550E1015"" Offset=""0""/>
        <GradientStop Color=""#000E1015"" Offset=""0.35""/>
        <GradientStop Color=""#F00E1015"" Offset=""0.85""/>
      </LinearGradientBrush>
    </Rectangle.Fill>
  </Rectangle>

  <DockPanel>
    <Grid x:Name=""TitleBar"" DockPanel.Dock=""Top"" Height=""40"" Background=""Transparent"">
      <TextBlock Text=""LAUNCHER"" Margin=""16,0"" VerticalAlignment=""Center"" FontSize=""11"" Foreground=""{StaticResource Muted}""/>
      <StackPanel Orientation=""Horizontal"" HorizontalAlignment=""Right"">
        <Button x:Name=""MinButton"" Style=""{StaticResource Chrome}"" Content=""&#x2014;""/>
        <Button x:Name=""CloseButton"" Style=""{StaticResource Chrome}"" Content=""&#x2715;""/>
      </StackPanel>
    </Grid>

    <Grid Margin=""40,0,40,32"">
      <Grid.RowDefinitions>
        <RowDefinition Height=""*""/>
        <RowDefinition Height=""Auto""/>
      </Grid.RowDefinitions>
      <StackPanel VerticalAlignment=""Center"">
        <TextBlock x:Name=""GameName"" Text=""RADIX ONLINE"" FontSize=""46"" FontWeight=""Bold"" Foreground=""{StaticResource Gold}"">
          <TextBlock.Effect><DropShadowEffect BlurRadius=""18"" ShadowDepth=""0"" Opacity=""0.6""/></TextBlock.Effect>
        </TextBlock>
        <TextBlock Text=""Silkroad Online  ·  Cap 110  ·  Degree 11"" FontSize=""15"" Foreground=""{StaticResource Text}"" Opacity=""0.85"" Margin=""2,4,0,0""/>
      </StackPanel>

      <StackPanel Grid.Row=""1"">
        <StackPanel x:Name=""InstallPanel"" Margin=""0,0,0,18"">
          <TextBlock Text=""Install the game to"" Foreground=""{StaticResource Muted}"" FontSize=""13"" Margin=""0,0,0,6""/>
          <DockPanel>
            <Button x:Name=""BrowseButton"" DockPanel.Dock=""Right"" Style=""{StaticResource Link}"" Content=""Change..."" Margin=""14,0,0,0"" VerticalAlignment=""Center""/>
            <Border Background=""#22FFFFFF"" CornerRadius=""4"" Padding=""10,7"">
              <TextBlock x:Name=""InstallPath"" Foreground=""{StaticResource Text}"" FontSize=""14"" TextTrimming=""CharacterEllipsis""/>
            </Border>
          </DockPanel>
          <TextBlock x:Name=""SpaceText"" Foreground=""{StaticResource Muted}"" FontSize=""12"" Margin=""0,6,0,0""/>
        </StackPanel>

        <DockPanel>
          <Button x:Name=""MainButton"" DockPanel.Dock=""Right"" Style=""{StaticResource Primary}"" Content=""INSTALL"" MinWidth=""190"" Margin=""24,0,0,0"" VerticalAlignment=""Bottom""/>
          <StackPanel VerticalAlignment=""Bottom"">
            <DockPanel>
              <TextBlock x:Name=""DetailText"" DockPanel.Dock=""Right"" Foreground=""{StaticResource Muted}"" FontSize=""12""/>
              <TextBlock x:Name=""StatusText"" Foreground=""{StaticResource Text}"" FontSize=""14"" TextTrimming=""CharacterEllipsis""/>
            </DockPanel>
            <Border Height=""8"" CornerRadius=""4"" Background=""#26FFFFFF"" Margin=""0,8,0,10"">
              <Grid x:Name=""BarHost"" HorizontalAlignment=""Stretch"">
                <Border x:Name=""Bar"" CornerRadius=""4"" HorizontalAlignment=""Left"" Width=""0"" Background=""{StaticResource Gold}""/>
              </Grid>
            </Border>
            <StackPanel Orientation=""Horizontal"">
              <Button x:Name=""RepairButton"" Style=""{StaticResource Link}"" Content=""Repair files""/>
              <Button x:Name=""FolderButton"" Style=""{StaticResource Link}"" Content=""Open game folder""/>
              <Button x:Name=""CancelButton"" Style=""{StaticResource Link}"" Content=""Pause""/>
            </StackPanel>
          </StackPanel>
        </DockPanel>
      </StackPanel>
    </Grid>
  </DockPanel>
</Grid>";
    }
}
