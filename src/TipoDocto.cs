/*
 * Maps one row of ldp_tipo_docto, keyed by the text code CodDocto, onto the CodDocto and Descricao
 * properties and writes it through a DbAcesso instance. Localizar loads the row and properties
 * into DsTipoDocto. Modificar then updates Descricao, Incluir rejects an existing code, and
 * Excluir deletes by code. Codes placed into SELECT text pass through EscaparTexto, while the
 * INSERT, UPDATE and DELETE use parameters. IncluiDados maps a fixed-width line and an operation
 * code onto delete, update or insert. Failures surface as false or null, with messages in Erros,
 * exposed as Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;
namespace Tabelas
   {
      /// <summary>
      /// The instance keeps CodDocto and the DataSet last filled by Localizar or Pesquisa between
      /// calls; Validar reads that DataSet for updates.
      /// </summary>
      public class TipoDocto
       {
          #region Atributos
          /// <summary>
          /// Validar overwrites this with its duplicate-check query, so the write methods assign
          /// their statements after validation.
          /// </summary>
          private string Sql = "";
          private DbAcesso dbAcess = new DbAcesso();
          /// <summary>
          /// Modificar passes validation only after a lookup has filled this with a row.
          /// </summary>
          private DataSet DsTipoDocto = new DataSet();
          private ArrayList Erros = new ArrayList();
          private Funcoes Funcoes = new Funcoes();
          #endregion

          #region Propriedades
          /// <summary>
          /// Empty by default, so an unset code searches for, and can insert, an empty key.
          /// </summary>
          private string _CodDocto = "";
          private string  _Descricao = "";
          #endregion

          #region Metodos
          /// <summary> 
          ///  
          /// Funcao responsavel por incluir um registro na tabela TipoDocto
          ///  
          /// </summary> 
          public  bool Incluir(string Banco)
             {
                Erros.Clear();
                if (Validar("add",Banco) == false)
                  {
                     return false;
                  }

                // Both values are parameters, so quotes in the description need no escaping here.
                Sql = "INSERT INTO ldp_tipo_docto (CodDocto,Descricao) "
                    + "     VALUES              (@CodDocto,@Descricao) ";
                dbAcess.addParam("@CodDocto",CodDocto);
                dbAcess.addParam("@Descricao",Descricao);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     // Only the first data-layer message is kept, prefixed with class and method
                     // name.
                     Erros.Add("TipoDocto.Incluir: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary>  
          ///  
          /// Funcao responsavel por alterar um registro na tabela TipoDocto
          ///  
          /// </summary>  
          public  bool Modificar(string Banco)
             {
                Erros.Clear();
                // Validar only checks that some row is loaded; the WHERE below uses the current
                // CodDocto.
                if (Validar("mod",Banco) == false)
                  {
                     return false;
                  }

                // Only Descricao changes; CodDocto locates the row.
                Sql = "UPDATE ldp_tipo_docto SET Descricao=@Descricao "
                    + " WHERE CodDocto=@CodDocto ";
                dbAcess.addParam("@Descricao",Descricao);
                dbAcess.addParam("@CodDocto",CodDocto);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("TipoDocto.Modificar: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary> 
          ///  
          /// Funcao responsavel por excluir um registro na tabela TipoDocto
          ///  
          /// </summary> 
          public  bool Excluir(string Banco)
             {
                Erros.Clear();
                // Validar has no "del" branch, so the DELETE runs without a prior lookup.
                if (Validar("del",Banco) == false)
                  {
                     return false;
                  }

                Sql = " DELETE FROM ldp_tipo_docto "
                    + " WHERE  CodDocto=@CodDocto";
                dbAcess.addParam("@CodDocto",CodDocto);
                dbAcess.execQueryUpdate(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("TipoDocto.Excluir: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
                return true;
             }

          /// <summary>  
          ///  
          /// Funcao responsavel por executar consistencias na execucao dos processos( incluir, modificar, excluir) no banco de dados
          ///  
          /// </summary>  
         private bool Validar(string Status,string Banco)
            {
               // Any status other than "mod" or "add" passes with true.
               Erros.Clear();

      if ( Status == "mod")
         {
            if (DsTipoDocto.Tables.Count == 0)
               {
                   Erros.Add("TipoDocto.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                   return false;
               }
            if (DsTipoDocto.Tables[0].Rows.Count == 0)
               {
                   Erros.Add("TipoDocto.Validar: TipoDocto nao encontrado");
                   return false;
               }
         }
      if ( Status == "add" )
         {
            DataSet DsTemp = new DataSet();
            // The code is escaped and quoted; for code AB'1 the filter reads CodDocto='AB''1'.
            Sql = "SELECT CodDocto FROM ldp_tipo_docto "
                + " WHERE CodDocto='" + EscaparTexto(CodDocto) + "' ";
            DsTemp = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
               {
                  // Copies every data-layer message unchanged, without a class prefix.
                  Erros.AddRange(dbAcess.Erros);
                  return false;
               }
            if (DsTemp.Tables[0].Rows.Count > 0)
               {
                  Erros.Add("TipoDocto.Validar: TipoDocto ja cadastrado");
                  return false;
               }
         }

      return true;
   }

         /// <summary>  
         ///  
         /// Funcao responsavel por efetuar uma pesquisa na tabela TipoDocto
         ///  
         /// </summary>  
         public DataSet Pesquisa(string codDocto, string Banco)
           {
             // A data-layer error returns null, so callers must test for null before reading
             // tables.
             Erros.Clear();

             Sql = "SELECT * FROM ldp_tipo_docto "
                 + " WHERE CodDocto='" + EscaparTexto(codDocto) + "' ";

               // The result replaces DsTipoDocto without loading the properties, so a later
               // Modificar validates against this result.
               DsTipoDocto = dbAcess.execSql(Sql,Banco);
               if (dbAcess.Erros.Count > 0)
               {
                  Erros.Add("TipoDocto.Pesquisar: " + dbAcess.Erros[0].ToString());
                  return null;
               }               
               
               return DsTipoDocto;
            }

         /// <summary>  
         ///  
         /// Funcao responsavel por localizar um registro na tabela TipoDocto
         ///  
         /// </summary>  
         public bool Localizar(string Banco)
             {
                // Discards the previously loaded result before the new query runs.
                DsTipoDocto = new DataSet();
                Erros.Clear();

                Sql = "SELECT * FROM ldp_tipo_docto "
                    + " WHERE CodDocto='" + EscaparTexto(CodDocto) + "' ";

                DsTipoDocto = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                  {
                     Erros.Add("TipoDocto.Localizar: " + dbAcess.Erros[0].ToString());
                     return false;
                  }
               
                // On success CodDocto and Descricao hold the stored values; no matching row gives
                // false with a "Nenhum registro" message.
                if (CarregaAtributos() == false)
                    {
                        return false;
                    }
                 
                return true;
             }

         /// <summary>
         /// Doubles every single quote so the code can sit between quotes in SQL text; null becomes
         /// an empty string.
         /// </summary>
         private static string EscaparTexto(string valor)
            {
               if (valor == null)
                  {
                     return "";
                  }
               return valor.Replace("'", "''");
            }

          #region IntegracaoProgress
         /// <summary> 
         ///  
         /// Funcao responsavel por executar comandos (incluir,modificar,excluir) a partir de uma string vinda do progress
         ///  
         /// </summary> 
         public bool IncluiDados(DataRow drDados, string Banco)
            {

               // Set by a successful Localizar; for any operation other than "D" it chooses
               // between Modificar and Incluir.
               bool Existe = false;
               try
               {
                   // The code is the first 4 characters of Dados, read through getStringArquivo,
                   // while the description below uses getString. A line shorter than 4 characters
                   // throws, and the catch clears the list so only that message remains.
                   CodDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(  0,4)); 
               }
               catch(Exception e)
               {
                   Erro.Clear();
                   Erro.Add("TipoDocto.IncluiDados: " + e.Message.ToString());
                   return false;
               }
               // Only the exact code "D" deletes; any other value inserts or updates.
               if ( drDados["Operacao"].ToString() == "D")
                  {
                     if (Excluir(Banco) == false)
                        {
                           return false;
                        }
                  }
               else
                  {
                      // The lookup runs before the description is parsed because a successful load
                      // overwrites Descricao with the stored text, so the incoming text is applied
                      // afterwards. A missing row or a query error leaves Existe false and leads
                      // to Incluir.
                      if (Localizar(Banco))
                          {
                            Existe = true;                          
                          }                                              

                    try
                    {
                           // The description is the 40 characters after the code, so Dados needs
                           // at least 44 characters; a shorter line fails here, after the lookup
                           // has already run.
                           Descricao = Funcoes.getString(drDados["Dados"].ToString().Substring(4,40));
                    }
                    catch(Exception e)
                    {
                           // Not cleared, so a not-found message left by Localizar can precede
                           // this one.
                           Erro.Add("TipoDocto.IncluiDados: " + e.Message.ToString());
                           return false;
                    }

                    // Modificar passes Validar because Localizar left the matched row loaded;
                    // Incluir repeats the duplicate check.
                    if ( Existe )
                       {
                           if (Modificar(Banco) == false)
                              {
                                 return false;
                              }
                       }
                    else
                       {
                           if (Incluir(Banco) == false)
                              {
                                return false;
                              } 
                       }
                  }
            return true;
            }
         #endregion
          #endregion

     #region Acessar
     public string CodDocto
       {
     	  get {return _CodDocto;}
          set {_CodDocto = value;}
       }
     public string            Descricao
       {
     	  get {return _Descricao;}
          set {_Descricao = value;}
       }
      /// <summary>
      /// Exposes the same list object the methods fill; assigning swaps the list they write to.
      /// </summary>
      public ArrayList Erro
       {
          get { return Erros; }
          set { Erros = value; }
       }
    #endregion
    #region Carregar Dados em Atributos
    /// <summary>

// ** Funcao responsavel por carregar todos os dados do DataSet para os atributos
/// 
/// </summary>
private bool CarregaAtributos()
{
 // Reached from Localizar; only the first row of the first table is read.
 if (DsTipoDocto.Tables.Count ==0)
{
 Erros.Add("TipoDocto.CarregaAtributos: Nenhum registro foi encontrado");
return false;
}

if (DsTipoDocto.Tables[0].Rows.Count == 0)
{
 Erros.Add("TipoDocto.CarregaAtributos: Nenhum registro foi encontrado");
return false;
}

 try{
CodDocto = Funcoes.getString(DsTipoDocto.Tables[0].Rows[0]["CodDocto"]);
Descricao = Funcoes.getString(DsTipoDocto.Tables[0].Rows[0]["Descricao"]);
}catch (Exception ex)
    {
        Erros.Add("TipoDocto.CarregaAtributos: " + ex.Message);
        return false;
    }
return true;
}
#endregion
}
}
