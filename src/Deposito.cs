using System;
using System.Collections;
using System.Data;

namespace Tabelas
{
    /// <summary>
    /// Holds one ldp_Deposito record in its properties, keyed by CodDepos. DsDeposito keeps the
    /// result of the last Localizar or Pesquisa, and Modificar runs only when it holds a row.
    /// </summary>
    public class Deposito
    {
        //Variaveis
        // variavel que guarda codigo do SQL a ser executado na operacao do banco de dados
        private string Sql = "";

        // variavel que guarda objeto de acesso ao banco de dados
        private dba.DbAcesso dbAcess = new dba.DbAcesso();

        // variavel resultado do sql (tabela virtual)
        private DataSet DsDeposito = new DataSet();

        private ArrayList Erros = new ArrayList(); // erros do programa
        private Util.Funcoes Funcoes = new Util.Funcoes(); // classe de funcoes

        private string _CodDepos = "";
        private string _Nome = "";
        /// <summary>
        /// Starts as true, so an object that has not been loaded counts as ACABADO.
        /// </summary>
        private bool _indAcabado = true;     // finalidade do deposito (True=ACABADO  False=MATERIAIS)
        
        // finalidade do Deposito
        public bool IndAcabado
        {
            get
            {
            	return _indAcabado;
            }
            set
            {
            	_indAcabado = value;
            }
        }
      
        // condigo direto do Deposito
        public string CodDepos
        {
            get
            {
            	return _CodDepos;
            }
            set
            {
            	_CodDepos = value;
            }
        }

        // Descricao do Deposito
        public string Nome
        {
            get
            {
            	return _Nome;
            }
            set
            {
            	_Nome = value;
            }
        }

        // retorna erros de execucao para o programador
        public ArrayList Erro
        {
            get
            {
            	return Erros;
            }
            set
            {
            	Erros = value;
            }
        }


        // insere dados na tabela ldp_Deposito 

        public bool Incluir( string Banco )
        {
            Erros.Clear();
            // valida informacoes para gravar
            if( Validar( "add", Banco ) == false ) 
            {
                return false;
            }                        

            Sql = "INSERT INTO ldp_Deposito (CodDepos,Nome,IndAcabado)" +
                                        "VALUES" +
                                        "(@CodDepos,@Nome,@IndAcabado) ";

            dbAcess.addParam( "@CodDepos",CodDepos);
            dbAcess.addParam( "@Nome",Nome);
            // The flag is sent as the text "True" or "False", and CarregaAtributos reads it back
            // with Convert.ToBoolean.
            dbAcess.addParam( "@IndAcabado",Convert.ToString(IndAcabado));
            dbAcess.execQueryUpdate( Sql, Banco );

            if( dbAcess.Erros.Count > 0 )
            {
                // Only the first error from the access object is passed on.
                Erros.Add( "Deposito.Incluir: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Incluir


        // altera dados na tabela ldp_Deposito 

        public bool Modificar( string Banco )
        {
            Erros.Clear();
            // valida informacoes para alterar
            if( Validar( "mod", Banco ) == false ) 
            {
                return false;
            }                        

            // Validar only checks that DsDeposito has a row, not that the row matches CodDepos.
            // The update targets whatever CodDepos holds now.
            Sql = "UPDATE ldp_Deposito SET Nome=@Nome,IndAcabado=@IndAcabado " +
                 " WHERE CodDepos=@CodDepos ";

            dbAcess.addParam( "@CodDepos",CodDepos);
            dbAcess.addParam( "@Nome",Nome);
            dbAcess.addParam( "@IndAcabado",Convert.ToString(IndAcabado));

            dbAcess.execQueryUpdate( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Deposito.Modificar: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Modificar


        // exclui dados na tabela ldp_Deposito 

        public bool Excluir( string Banco )
        {
            Erros.Clear();
            // valida informacoes para excluir
            if( Validar( "del", Banco ) == false ) 
            {
                return false;
            }     

                                
            // Validar has no "del" branch, so before this delete it only clears Erros.
            Sql = " DELETE FROM ldp_Deposito " + 
                  " WHERE  CodDepos=@CodDepos";

            dbAcess.addParam( "@CodDepos",CodDepos);

            dbAcess.execQueryUpdate( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Deposito.Excluir: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            return true;

        }//final Excluir

        // validar dados na tabela ldp_Deposito 

        private bool Validar( string Status, string Banco )
        {
            Erros.Clear();
            DataSet Ds;

            // alterar
            if( Status == "mod" )
            {
                if( DsDeposito.Tables.Count == 0 )
                {
                    Erros.Add( "Deposito.Validar: " + "O Metodo Localizar deve ser executado antes do Modificar" );
                    return false;
                }
                if( DsDeposito.Tables[0].Rows.Count == 0 )
                {
                    Erros.Add( "Deposito.Validar: " + "Deposito nao encontrado" );
                    return false;
                }
            }

            // incluir
            if( Status == "add" )
            {
                // verifica se ja existe
                Ds = new DataSet();

                // Quotes are doubled so a code such as O'B stays one SQL literal, 'O''B'. A null
                // code is searched as empty.
                Sql = "SELECT CodDepos FROM ldp_Deposito " +
                      " WHERE CodDepos='" + (CodDepos ?? "").Replace("'", "''") + "' ";

                Ds = dbAcess.execSql( Sql, Banco );

                if( dbAcess.Erros.Count > 0 )
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;

                }
                if( Ds.Tables[0].Rows.Count > 0 )
                {
                    Erros.Add( "Deposito.Validar: " + "Deposito ja cadastrado" );
                    return false;                    

                }
            }

            return true;

        }//final Validar

        // pesquisa 
        public DataSet Pesquisa(string codDeposito, string Banco )
        {
            // Replaces DsDeposito without loading the properties, so a later Modificar passes its
            // check on this result. Returns null on a query error.
            Erros.Clear();
            Sql = "SELECT * FROM ldp_Deposito " +
                  " WHERE CodDepos='" + (codDeposito ?? "").Replace("'", "''") + "' ";
            DsDeposito = dbAcess.execSql( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Deposito.Pesquisar: " + dbAcess.Erros[0].ToString() );
                return null;
            }

            return DsDeposito;
        }//final Pesquisa

        // Localizar
        public bool Localizar( string Banco )
        {
            DsDeposito = new DataSet();
            Erros.Clear();

            Sql = "SELECT * FROM ldp_Deposito " +
                  " WHERE CodDepos='" + (CodDepos ?? "").Replace("'", "''") + "' ";
            DsDeposito = dbAcess.execSql( Sql, Banco );
            if( dbAcess.Erros.Count > 0 )
            {
                Erros.Add( "Deposito.Localizar: " + dbAcess.Erros[0].ToString() );
                return false;
            }

            // Not finding the code also returns false and leaves "Nenhum registro foi encontrado"
            // in Erros.
            if( CarregaAtributos() == false )
            {
                return false;
            }

            return true;

        }//final Localizar


        // inclUI dados pelo DATAROW 
        public bool IncluiDados( DataRow drDados, string Banco )
        {

            // Dados is fixed width: 0-2 code, 3-42 name, 43 flag, so a full row has at least 44
            // characters. "S" in the flag means ACABADO, and anything else means MATERIAIS. The
            // code is cut first, so a row under 3 characters is reported in Erro.
            // Operacao "D" deletes by code and reads nothing more.
            bool alterar = false;

            //Atribui valores para as variaveis    

            try
            {
                CodDepos = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,3));
            }
            catch( Exception exErro )
            {
                Erro.Clear();
                Erro.Add("Ext-Deposito.IncluiDados: " + exErro.Message.ToString() );
                return false;
            }

            // se operacao = D = DELETE, exclui o deposito e retorna
            if( drDados["Operacao"].ToString() == "D")
            {
                if( !Excluir(Banco) )
                {
                    return false;
                }

                return true;

            }

            // Any false from Localizar, including a query error, sends the row to Incluir, which
            // clears the errors Localizar left.
            if( Localizar(Banco) )
            {
                alterar = true;
            }

            try
            {

                Nome = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,40));
                if( Funcoes.getString(drDados["Dados"].ToString().Substring(43,1)).Equals("S") )
                {
                    IndAcabado = true;
                }
                else
                {
                    IndAcabado = false;
                }

            }
            catch( Exception exErro )
            {
                // A row too short for the name or the flag ends here, and nothing is saved.
                Erro.Add("Ext-Deposito.IncluiDados: " + exErro.Message.ToString() );
                return false;
            }

            if( !alterar )
            {
                if( !Incluir(Banco) )
                {
                    return false;
                }
            }
            else
            {
                if( !Modificar(Banco) )
                {
                    return false;
                }
            }

            return true;

        }//final IncluiDados

        //============================================================================= CarregaAtributos
        // carrega atributos da tabela ldp_Deposito no DataSet DsDeposito
        private bool CarregaAtributos()
        {

            // Only the first row of the first table is loaded, and its stored values replace the
            // ones used to search.
            if( DsDeposito.Tables.Count == 0 )
            {
                Erros.Add( "Deposito.CarregaAtributos: " + "Nenhum registro foi encontrado" );
                return false;
            }
            if( DsDeposito.Tables[0].Rows.Count == 0 )
            {
                Erros.Add( "Deposito.CarregaAtributos: " + "Nenhum registro foi encontrado" );
                return false;
            }

            try
            {
                // Atribui dados as variaveis da tela
                CodDepos = Funcoes.getString( DsDeposito.Tables[0].Rows[0]["CodDepos"] );                                       
                Nome = Funcoes.getString( DsDeposito.Tables[0].Rows[0]["Nome"] );
                // A null IndAcabado makes Convert.ToBoolean throw, so the load fails.
                IndAcabado = Convert.ToBoolean( DsDeposito.Tables[0].Rows[0]["IndAcabado"] );                             
            }
            catch( Exception erro )
            {
                Erros.Add( "Deposito.CarregaAtributos: " + erro.Message );
                return false;
            }

            return true;

        }//final CarregaAtributos
        
        
    }//final da classe Deposito
}//final do namespace
