namespace DeepL.ViewModels.Close;

class AssemblyInfo;
