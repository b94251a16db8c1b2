using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class UsuarMestreTests
  {
    // A line in the layout that UsuarMestre.IncluiDados reads: user 0-11, local e-mail 12-61.
    static string Linha(string Usuario, string Email)
    {
      return Usuario.PadRight(12) + Email.PadRight(50);
    }

    [Fact]
    public void ImportaReimportaEExclui()
    {
      UsuarMestre Usuario = new UsuarMestre();
      Assert.True(Usuario.IncluiDados(Teste.Linha("I", Linha("8usuario", "8usuario@loja.local")), Teste.Banco), Usuario.Erro.Count > 0 ? Usuario.Erro[0].ToString() : "");

      UsuarMestre Lido = new UsuarMestre { CodUsuario = "8usuario", CodEmailLocal = "8usuario@loja.local" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("8usuario", "8usuario@loja.local"), (Lido.CodUsuario, Lido.CodEmailLocal));

      // Both columns are the key: the same line again finds the row and leaves it as it is.
      Assert.True(Usuario.IncluiDados(Teste.Linha("A", Linha("8usuario", "8usuario@loja.local")), Teste.Banco), Usuario.Erro.Count > 0 ? Usuario.Erro[0].ToString() : "");
      Assert.Single(Lido.Pesquisa("8usuario", "8usuario@loja.local", Teste.Banco).Tables[0].Rows);

      Assert.True(Usuario.IncluiDados(Teste.Linha("D", Linha("8usuario", "8usuario@loja.local")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_usuar_mestre WHERE CodUsuario='8usuario'").Rows);
    }
  }
}
