/*
 * Maintains ldp_Conta rows keyed by CtCodigo, with Titulo, Tipo and Natureza as data columns. The
 * properties carry the row. Incluir, Modificar and Excluir each clear Erro, run Validar, then send
 * a parameterized statement through dbAcess and report only its first error. Localizar and
 * Pesquisa store their lookup in DsConta, which Validar("mod") needs to contain a row, so
 * Modificar must follow one of them. IncluiDados applies one fixed-width import record, deleting,
 * inserting or updating according to the Operacao column and the result of Localizar.
 */
using System;
using System.Data;
using System.Collections;

namespace Tabelas
{
    public class Conta
    {
        /// <summary>
        /// Overwritten by each method that builds a statement; Validar("add") sets its lookup here
        /// before Incluir replaces it with the INSERT.
        /// </summary>
        string Sql = "";
        dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Last lookup result, replaced by Localizar and Pesquisa and read by Validar("mod") and
        /// CarregaAtributos.
        /// </summary>
        DataSet DsConta = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation; Erro returns this same list and its
        /// setter swaps it.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Util.Funcoes Funcoes=new Util.Funcoes();
        #region Propriedades
        private string _CtCodigo = "";
        private string _Titulo = "";
        private int _Natureza = 0;
        private int _Tipo = 0;

        public int Natureza
        {
            get { return _Natureza; }
            set { _Natureza = value; }
        }
        public int Tipo
        {
            get { return _Tipo; }
            set { _Tipo = value; }
        }
        public string CtCodigo
        {
          get { return _CtCodigo; }
          set { _CtCodigo = value; }
        }
        public string Titulo
        {
          get { return _Titulo; }
          set { _Titulo = value; }
        }
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }

        #endregion
        /// <summary>
        /// Fails with "Conta ja cadastrado" in Erro when a row already has this CtCodigo; otherwise
        /// inserts all four properties as parameters.
        /// </summary>
        public bool Incluir(string Banco)
        {

            Erros.Clear();
            if (!Validar("add",Banco))
            {
                return false;
            }
            Sql = "INSERT INTO ldp_Conta (CtCodigo,Titulo,Tipo,Natureza) " +
                   "     VALUES           (@CtCodigo,@Titulo,@Tipo,@Natureza) ";
            dbAcess.addParam("@CtCodigo", CtCodigo);
            dbAcess.addParam("@Titulo", Titulo);
            dbAcess.addParam("@Tipo", Tipo);
            dbAcess.addParam("@Natureza", Natureza);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Conta.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rewrites every non-key column of the row whose CtCodigo equals the property, so Titulo,
        /// Tipo and Natureza must all hold the wanted values, not just the one being changed.
        /// </summary>
        public bool Modificar(string Banco)
        {

            Erros.Clear();
            if (!Validar("mod",Banco))
            {
                return false;
            }
            Sql = "UPDATE ldp_Conta SET Titulo=@Titulo,Tipo=@Tipo,Natureza=@Natureza " +
                    " WHERE CtCodigo=@CtCodigo ";
            dbAcess.addParam("@CtCodigo", CtCodigo);
            dbAcess.addParam("@Titulo", Titulo);
            dbAcess.addParam("@Tipo", Tipo);
            dbAcess.addParam("@Natureza", Natureza);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Conta.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deletes by CtCodigo alone after a "del" validation that checks nothing; success is
        /// judged only by dbAcess.Erros, not by rows removed.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del",Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_Conta " +
                  " WHERE  CtCodigo=@CtCodigo";
            dbAcess.addParam("@CtCodigo", CtCodigo);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Conta.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// "mod" needs a row in DsConta from a prior lookup, "add" queries ldp_Conta for the same
        /// CtCodigo, and every other status passes. Erros is cleared here as well.
        /// </summary>
        private bool Validar(string Status,string Banco)
        {
            Erros.Clear();
            if (Status == "mod")
            {
                if (DsConta.Tables.Count == 0)
                {
                    Erros.Add("Conta.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsConta.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("Conta.Validar: Conta nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet DsContaVerifica;
                DsContaVerifica = new DataSet();
                // CtCodigo is embedded as a quoted literal after TextoSql doubles its quotes.
                Sql = "SELECT CtCodigo FROM ldp_Conta " +
                       " WHERE CtCodigo='" + TextoSql(CtCodigo) + "' ";
                DsContaVerifica = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Tables[0] is read without a count check, relying on execSql to return a table
                // whenever it reports no error.
                if(DsContaVerifica.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("Conta.Validar: Conta ja cadastrado");
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Searches by codConta, not by the CtCodigo property, and leaves the properties untouched.
        /// Returns null on error; otherwise returns the DataSet that a later Modificar's validation
        /// checks.
        /// </summary>
        public DataSet Pesquisa(string codConta,string Banco)
        {
            Erros.Clear();
            Sql = "SELECT * FROM ldp_Conta " +
                   " WHERE CtCodigo='" + TextoSql(codConta) + "' ";
            DsConta = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Conta.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsConta;
        }
        /// <summary>
        /// Replaces DsConta with the row for the current CtCodigo and, through CarregaAtributos,
        /// copies its columns into the properties. A missing row and a query error both return
        /// false.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsConta = new DataSet();
            Erros.Clear();
            Sql = "SELECT * FROM ldp_Conta " +
                   " WHERE CtCodigo='" + TextoSql(CtCodigo) + "' ";
            DsConta = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Conta.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            if (!CarregaAtributos())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Record layout from the offsets: chars 0-7 CtCodigo, 8-39 Titulo, 40 Natureza, 41 Tipo,
        /// so inserts and updates need at least 42 characters. Operacao "D" deletes; any other
        /// value inserts when Localizar finds nothing and updates otherwise.
        /// </summary>
        public bool IncluiDados(DataRow drDados,string Banco)
        {
            Boolean Encontrado = false;
            #region carregaCampos
            // Only the key is read before the delete branch, so delete rows need just 8
            // characters. A shorter row is reported in Erro.
            try
            {
                CtCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,8));
            }
            catch (Exception Ex)
            {
                Erro.Clear();
                Erro.Add("Conta.IncluiDados: " + Ex.Message.ToString());
                return false;
            }

            #endregion
            #region Exclui
            // Only an exact, case-sensitive "D" takes the delete path.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
                return true;
            }
            #endregion
            #region Localiza
            // A found row overwrites all properties, CtCodigo included, with stored values read by
            // getString, so Modificar's WHERE then uses the stored key rather than the file text.
            // If nothing is found, CtCodigo keeps the parsed value.
            if (Localizar(Banco))
            {
                Encontrado = true;
            }
            #endregion
            #region carregaCampos
            // Only the non-key fields are re-read, replacing the stored values Localizar loaded so
            // the insert or update carries the file's data.
            try
            {
                Titulo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8,32));
                Natureza = Funcoes.getInt(drDados["Dados"].ToString().Substring(40, 1));
                Tipo = Funcoes.getInt(drDados["Dados"].ToString().Substring(41,1));
            }
            catch (Exception Ex)
            {
                // Erro is not cleared here, so earlier messages from a failed Localizar remain
                // ahead of this one.
                Erro.Add("Conta.IncluiDados: " + Ex.Message.ToString());
                return false;
            }
            #endregion
            
            #region Insert Update
            // Incluir and Modificar clear Erro before validating, so a not-found message from
            // Localizar is dropped on this path.
            if (!Encontrado)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                if (!Modificar(Banco))
                {
                    return false;
                }

            }
            #endregion

            return true;
        }
        /// <summary>
        /// Uses only the first row. A missing table or zero rows give the same not-found message,
        /// appended to what Erro already holds.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsConta.Tables.Count == 0)
            {
                Erros.Add("Conta.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsConta.Tables[0].Rows.Count == 0)
            {
                Erros.Add("Conta.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                CtCodigo = Funcoes.getString(DsConta.Tables[0].Rows[0]["CtCodigo"]);
                Titulo = Funcoes.getString(DsConta.Tables[0].Rows[0]["Titulo"]);
                Tipo = Funcoes.getInt(DsConta.Tables[0].Rows[0]["Tipo"]);
                Natureza = Funcoes.getInt(DsConta.Tables[0].Rows[0]["Natureza"]);
            }
            catch (Exception Ex)
            {
                Erros.Add("Conta.CarregaAtributos: " + Ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Doubles single quotes for use inside quoted SQL text, e.g. A'B becomes A''B; a null
        /// comes back as null and concatenates as nothing.
        /// </summary>
        private static string TextoSql(string Valor)
        {
            if (Valor == null)
            {
                return null;
            }
            return Valor.Replace("'", "''");
        }

    }
}
